// Stand-in for the host's EDGE EVM views: I/Q polar, I/Q error, demodulated bits, and the summary and location views.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum ViewSelectType {
        ViewEvmIQPolar,
        ViewEvmIQError,
        ViewEvmDemodBits,
        SummaryView,
        LocationView,
    }
}
