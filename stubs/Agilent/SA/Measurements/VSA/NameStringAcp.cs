// Stand-in for the host's VSA name strings: the data-dictionary keys of the adjacent channel power settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringAcp {
        public static readonly string[] AcpAlphaArray = MeasUtil.Keys("AcpAlphaArray", 6);
        public static readonly string[] AcpBwArray = MeasUtil.Keys("AcpBwArray", 6);
        public static readonly string[] AcpLimitsArray = MeasUtil.Keys("AcpLimitsArray", 6);
        public static readonly string[] AcpLimitsOnArray = MeasUtil.Keys("AcpLimitsOnArray", 6);
        public static readonly string[] AcpOffsetArray = MeasUtil.Keys("AcpOffsetArray", 6);
        public static readonly string[] AcpOffsetRrcArray = MeasUtil.Keys("AcpOffsetRrcArray", 6);
        public static readonly string[] AcpOnArray = MeasUtil.Keys("AcpOnArray", 6);
        public static readonly string[] AcpRefAlphaArray = MeasUtil.Keys("AcpRefAlphaArray", 6);
        public static readonly string[] AcpRefBwArray = MeasUtil.Keys("AcpRefBwArray", 6);
        public static readonly string[] AcpRefOffsetArray = MeasUtil.Keys("AcpRefOffsetArray", 6);
        public static readonly string[] AcpRefRrcArray = MeasUtil.Keys("AcpRefRrcArray", 6);
        public static readonly string[] AcpVisibleArray = MeasUtil.Keys("AcpVisibleArray", 6);
    }
}
