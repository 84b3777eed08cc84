// Stand-in for the host's QPSK EVM view choice: the I/Q polar view or the I/Q error (quad) view.
namespace Agilent.SA.Measurements.QpskEvm {
    public enum ViewSelect {
        QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW,
        QPSK_EVM_IQ_ERROR_GRAPH_VIEW,
        Constellation,
        Graph,
        Spectrogram,
        IQMeasured = QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW,
        Error = QPSK_EVM_IQ_ERROR_GRAPH_VIEW,
    }
}
