// Stand-in for the host's TD-SCDMA EVM marker data handler: the QPSK EVM markers (one sample a chip, I/Q at the marker's chip),
// with the marker's x set directly, and the code domain power or error of the code under a marker.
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
    }
}
