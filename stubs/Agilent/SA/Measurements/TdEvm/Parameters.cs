// Stand-in for the host's TD-SCDMA EVM parameter names: the dictionary names of the error traces.
namespace Agilent.SA.Measurements.TdEvm {
    public static class Parameters {
        public const string EvmVector = "EVM Vector";
        public const string MagErrorVector = "Mag Error Vector";
        public const string PhaseErrorVector = "Phase Error Vector";
    }
}
