// Stand-in for the host's power step bandwidth help topics: one number a menu or key.
namespace Agilent.SA.Measurements.PowerStep {
    public static class HelpIds {
        public const int BandWidthFilterType = 16022;
        public const int BandwidthControl = 16022;
        public const int BandwidthOptions = 16076;
    }
}
