// Stand-in for the host's TD-SCDMA EVM marker data handler: the QPSK EVM markers (one sample a chip, I/Q at the marker's chip),
// with the marker's x set directly (and read back), its value that of its trace's result list there, and the code
// domain power or error of the code under a marker.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.QpskEvm;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TdEvm {
    public class TdscdmaEvmMarkerDataHandler : MarkerDataHandlerQpskEvm {
        public TdscdmaEvmMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) { }

        /// <summary>The code domain power, or error, of the code at x (the display's code vectors; 0 past their end).</summary>
        public double GetCDPValue(double x) { return CodeValue("Display CDP Vector", x); }

        public double GetCDEValue(double x) { return CodeValue("Display CDE Vector", x); }

        private double CodeValue(string name, double x) {
            SAListParameter<double> list = m_data.SafeGet<SAListParameter<double>>(name);
            int i = (int)System.Math.Floor(x);
            return list == null || list.Value == null || i < 0 || i >= list.Value.Length ? 0 : list.Value[i];
        }

        public override void SetMarkerAbsXPosition(int index, double x) {
            m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX")[index].Value = x;
        }

        // On its reference, a delta marker reads no difference.
        protected override void DeltaPlaced(int marker) {
            m_data.SafeGet<IDoubleParameterArray>("MarkerXValue")[marker].Value = 0;
            m_data.SafeGet<IDoubleParameterArray>("MarkerYValue")[marker].Value = 0;
        }

        /// <summary>The value of the polar points' marker trace, whose readout is a point's I and Q.</summary>
        public int PolarTrace { get; set; } = -1;

        /// <summary>The marker's x: the point (chip, symbol or code) the search or the graph put it on.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            return m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX")[index].Value;
        }

        /// <summary>The marker's value: its trace's result list (at the trace's value) at the marker's point.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            int trace = System.Convert.ToInt32(MarkerTraceDataArray[index].Value);
            if (trace < 0 || trace >= ResultTraces.Length)
                return 0;
            var values = ((SAListParameter<double>)ResultTraces[trace]).Value;
            int i = (int)System.Math.Round(GetMarkerAbsXPosition(index));
            return values == null || i < 0 || i >= values.Length ? 0 : values[i];
        }
    }
}
