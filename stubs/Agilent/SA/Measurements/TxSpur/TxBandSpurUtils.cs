// Stand-in for the host's Tx band spur helpers: the selected marker's reading as the result table shows
// it (a marker's x is its offset from the carrier: in MHz, or the absolute frequency, level against the limit and against the carrier in dB).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxSpur {
    public static class TxBandSpurUtils {
        /// <summary>NaN in frequency when the selected marker is off.</summary>
        public static void CalcMarkerResults(IDataDictionary data, out double frequency, out double deltaFromLimit, out double deltaFromCarr, bool absolute) {
            frequency = deltaFromLimit = deltaFromCarr = double.NaN;
            int marker = data.SafeGet<IIntParameter>("SelectedMarker").Value - 1;
            if (!data.SafeGet<IBooleanParameterArray>("MarkerState")[marker].Value) return;
            double x = data.SafeGet<IDoubleParameterArray>("MarkerXValue")[marker].Value;
            double y = data.SafeGet<IDoubleParameterArray>("MarkerYValue")[marker].Value;
            // A delta marker's values are from its reference marker's: where it stands is the reference's place and level and its own.
            int reference = data.SafeGet<IIntParameterArray>("ReferenceTo")[marker].Value - 1;
            if ((MarkerDepInfos.MarkerType)data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[marker].Value == MarkerDepInfos.MarkerType.Delta && reference != marker) {
                x += data.SafeGet<IDoubleParameterArray>("MarkerXValue")[reference].Value;
                y += data.SafeGet<IDoubleParameterArray>("MarkerYValue")[reference].Value;
            }
            double cf = ((IDoubleParameter)data["Center Frequency"]).Value;
            double limit = ((IDoubleParameter)data["SetupLimitValue"]).Value;
            if ((LimitValueType)((IEnumParameter)data["SetupLimitValueType"]).Value == LimitValueType.dBc) limit += TxSpurMeasurement.CarrierPower;
            frequency = (absolute ? x + cf : x) / 1e6;
            deltaFromLimit = y - limit;
            deltaFromCarr = y - ((IDoubleParameter)data["ResMeanPower"]).Value;
        }
    }
}
