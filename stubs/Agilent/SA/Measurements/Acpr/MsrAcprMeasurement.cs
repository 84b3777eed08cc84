// Stand-in for the host's multi-standard radio ACP measurement: the multi-carrier ACP under the MSR
// mode's names, each carrier with its radio format and parameter set (chosen in the MSR carrier setup
// panels), the view choice, and the RF bandwidth's centre that the graph is centred on. The MSR power
// reference menu's choices (left and right carriers, the strongest, a carrier by number, a manual
// power, the carriers together) choose the reference as the multi-carrier ones do.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr {
    public class MsrAcprMeasurement : McAcprMeasurement, IMsrAcpr {
        public MsrAcprMeasurement() : base(false, MeasMode.Msr) {
            IDataDictionary d = DataDictionary;
            d["CarrierFreqOffset"] = CarrierFreqOffsetArray;
            d["MeasureCarrier"] = CarrierStateArray;
            GpsaParameters.Enum(d, "MsrAcprViewSelection", ViewSelection.PowerResults);
            MsrCarrierParameters.Fill(d, MaxCarriers);
            IIntParameter select = (IIntParameter)d["SelectCarrier"];
            select.AfterValueChanged += (s, e) => SelectedCarrier.Value = select.Value - 1;
            SelectedCarrier.AfterValueChanged += (s, e) => select.Value = SelectedCarrier.Value + 1;
            GpsaParameters.Freq(d, "MsrRFBWCenterFrequency", McRFBWCenterFreq, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            ((IDataObject)d["Center Frequency"]).AfterValueChanged += (s, e) => ((IFrequencyParameter)d["MsrRFBWCenterFrequency"]).Value = McRFBWCenterFreq;
            foreach (IParameter p in (IParameterArray)d["PowerReferenceType"]) ((IEnumParameter)p).Value = PowerRefType.LeftAndRight;
            MsrEntireCarrierInfo.Carriers = this;
            GpsaParameters.RememberPresets(d);
            Compute();
        }

        protected override PowerRefType ReferenceType(PowerRefType type) {
            switch (type) {
                case PowerRefType.LeftAndRight: return PowerRefType.Lr;
                case PowerRefType.MaxCarrier: return PowerRefType.MaxPower;
                case PowerRefType.MaxCarrierInSB: return PowerRefType.MaxPowerInSubBlock;
                case PowerRefType.Index: return PowerRefType.CarrierIndex;
                case PowerRefType.Manual: return PowerRefType.ManualPower;
                default: return type;
            }
        }
    }
}
