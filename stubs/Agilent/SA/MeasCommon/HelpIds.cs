// Stand-in for the host's common measurement help topics: one number a menu or key.
namespace Agilent.SA.MeasCommon {
    public static class HelpIds {
        public const int BandWidthFilterType = 1;
        public const int BandwidthControl = 2;
        public const int BandwidthOptions = 3;
        public const int InfoBwPhaseNoise = 4;
        public const int MarkerTrace = 5;
    }
}
