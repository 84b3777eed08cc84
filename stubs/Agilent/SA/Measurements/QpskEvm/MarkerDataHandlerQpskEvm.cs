// Stand-in for the host's QPSK EVM marker data: each marker's chip index and its I and Q values on the polar trace.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.QpskEvm {
    public class MarkerDataHandlerQpskEvm : MarkerDataHandlerBase {
        public MarkerDataHandlerQpskEvm(IDataDictionary data) : base(12, data) { }
    }
}
