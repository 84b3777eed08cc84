// Stand-in for the host's WLAN help topic numbers: one number a topic (the help file is the host's).
namespace Agilent.SA.Measurements.WlanEvm {
    public static class WlanApplicationHelpContexts {
        public const int PauseApplication = 46501;
        public const int SubCarrierPanel = 46502;
        public const int SubCarrierSinglePanel = 46503;
        public const int SweepControlPanel = 46504;
    }
}
