// Stand-in for the host's menu tree help ids.
namespace Agilent.SA.Measurements.LteAdvTxp {
    public static class HelpIDs {
        public const int MenuTree_S01_0506_01 = 900000;
        public const int MenuTree_S01_0506_04 = 900001;
        public const int MenuTree_S01_0506_07 = 900002;
        public const int MenuTree_S01_0506_08 = 900003;
        public const int MenuTree_S01_0506_09 = 900004;
    }
}
