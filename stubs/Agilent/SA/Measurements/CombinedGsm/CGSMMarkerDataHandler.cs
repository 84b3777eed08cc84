// Stand-in for the host's combined GSM marker data handler: the zero span markers' state, function
// and band span, read from and written to the marker parameters of the measurement's dictionary; a
// marker's y is the zero span trace's value at its time.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedGsm {
    public class CGSMMarkerDataHandler : MarkerDataHandlerBase {
        public CGSMMarkerDataHandler(IDataDictionary data) : base(data.SafeGet<IBooleanParameterArray>("MarkerState").Size, data) {
        }

        public bool GetMarkerState(int index) {
            return MarkerStateDataArray[index].Value;
        }

        public MarkerFunctionType GetMarkerFunctionType(int index) {
            return (MarkerFunctionType)m_data.SafeGet<IEnumParameterArray>("MarkerFunctionType")[index].Value;
        }

        /// <summary>The band width of marker index's function.</summary>
        public double GetBandSpan(int index) {
            return m_data.SafeGet<IDoubleParameterArray>("MarkerBandSpan")[index].Value;
        }

        /// <summary>The zero span trace's value at the sample nearest the marker's time.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            ParameterList trace = m_data.SafeGet<IListParameterArray>("ZeroSpanTrace")[0].Value;
            double sweep = m_data.SafeGet<IDoubleParameter>("Sweep Time").Value;
            if (trace.Count == 0 || sweep <= 0) return base.GetMarkerAbsYPosition(index);
            int i = (int)System.Math.Round(GetMarkerAbsXPosition(index) / sweep * (trace.Count - 1));
            return System.Convert.ToDouble(trace[System.Math.Max(0, System.Math.Min(trace.Count - 1, i))]);
        }
    }
}
