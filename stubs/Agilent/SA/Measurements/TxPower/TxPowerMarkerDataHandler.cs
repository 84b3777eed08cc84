// Stand-in for the engine's transmit power marker data: a marker's Y is the level of its trace (the envelope,
// max or min hold) at the sample nearest its X (time), written back to the marker's Y value.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxPower {
    public class TxPowerMarkerDataHandler : MarkerDataHandlerBase {
        private static readonly string[] Traces = { "TXP_RfEnvelopeTrace", "TXP_MaxHoldTrace", "TXP_MinHoldTrace" };

        public TxPowerMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) {
        }

        public override double GetMarkerAbsYPosition(int index) {
            int trace = (int)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value - 1;
            SAListValue<float> values = ((SAListParameter<float>)m_data[Traces[trace]]).Value;
            double interval = ((ITimeParameter)m_data["TXP_SampleInterval"]).Value;
            if (values.Count == 0 || interval <= 0)
                return double.NaN;
            int i = Math.Max(0, Math.Min(values.Count - 1, (int)Math.Round(MarkerXDataArray[index].Value / interval)));
            MarkerYDataArray[index].Value = values[i];
            return values[i];
        }
    }
}
