// Stand-in for the host's LTE demodulation parameter names (each the dictionary name).
namespace Agilent.SA.Measurements.LteAdvEvm {
    public static class DemodLteNameStrings {
        public const string DemodLTELinkType = "DemodLTELinkType";
        public const string DemodLTERbAutoDetectEnabled = "DemodLTERbAutoDetectEnabled";
        public const string UplinkUserIndex = "UplinkUserIndex";
    }
}
