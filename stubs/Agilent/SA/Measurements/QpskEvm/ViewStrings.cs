// Stand-in for the host's QPSK EVM view name catalog: the names of the result controls.
namespace Agilent.SA.Measurements.QpskEvm {
    public static class ViewStrings {
        public const string PhaseErrorResultText = "Phase Error";
    }
}
