// Stand-in for the host's help topic numbers of the LTE-Advanced frequency panel and its keys.
namespace Agilent.SA.Application.ResourceCatalog {
    public static class ActiveHelpIDs {
        public const int LteAdvHelpFreq = 34100;
        public const int LteAdvSetCenterFreqKey = 34101;
        public const int LteAdvCenterFreqOffsetKey = 34102;
        public const int LteAdvCarrierRefFreqOffsetKey = 34103;
    }
}
