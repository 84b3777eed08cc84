// Stand-in for the host's TD-SCDMA result labels: the names of the error traces.
namespace Agilent.SA.Measurements.TdEvm {
    public static class CCDTdsParameters {
        public const string EVM = "EVM";
        public const string MAGNITUDE_ERROR = "Mag Error";
        public const string PHASE_ERROR = "Phase Error";
    }
}
