// Stand-in for the host's WLAN mode parameter factory: the radio standard and optimization choices of the WLAN mode's parameters.
namespace Agilent.SA.Measurements {
    public static class WlanModeParamFactory {
        public enum RadioStd {
            W11a,
            W11b,
            W11g_OFDM,
            W11g_DSSS,
            W11n,
            EBTest_20MHz,
            EBTest_80_80MHz
        }

        public enum MeasOptimization {
            Fast,
            Balanced,
            Accuracy
        }
    }
}
