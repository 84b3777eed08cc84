// Stand-in for the host's TD-SCDMA EVM marker data handler: the QPSK EVM markers (one sample a chip, I/Q at the marker's chip),
// with the marker's x set directly.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.QpskEvm;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TdEvm {
    public class TdscdmaEvmMarkerDataHandler : MarkerDataHandlerQpskEvm {
        public TdscdmaEvmMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) { }

        public void SetMarkerAbsXPosition(int index, double x) {
            m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX")[index].Value = x;
        }
    }
}
