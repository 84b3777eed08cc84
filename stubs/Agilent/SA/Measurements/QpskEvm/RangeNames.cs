// Stand-in for the host's QPSK EVM result name catalog: the data dictionary names of the result vectors.
namespace Agilent.SA.Measurements.QpskEvm {
    public static class RangeNames {
        public const string QpskPhaseErrorVector = "Phase Error Vector";
    }
}
