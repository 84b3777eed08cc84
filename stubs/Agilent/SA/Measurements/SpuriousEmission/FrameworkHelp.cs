// Stand-in for the host's help topic numbers of the spurious emission menus.
namespace Agilent.SA.Measurements.SpuriousEmission {
    public static class FrameworkHelp {
        public const int SceIRASoftkeys = 9500;
        public const int SceIRASoftkeysSweep = 9501;
        public const int SceIRASoftkeySweepAutoSweepTime = 9502;
        public const int SceIRASoftkeySweepSweepType = 9503;
        public const int IRASoftkeySweepGate = 9504;
        public const int IRASoftkeyViewGraphMetrics = 9505;
    }
}
