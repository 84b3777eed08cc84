// Stand-in for the host's APD help topic numbers.
namespace Agilent.SA.Measurements.Apd {
    public static class HelpContexts {
        public const int ViewBlank = 47001;
        public const int TrcViewResetExceeded = 47002;
        public const int TraceView = 47003;
        public const int TraceSelectTrace = 47004;
        public const int SwpcStartMeas = 47005;
        public const int SwpcPauseResume = 47006;
    }
}
