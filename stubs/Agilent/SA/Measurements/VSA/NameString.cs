// Stand-in for the host's VSA name strings: the data-dictionary keys of the input settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameString {
        public const string BbiqSignalInput = "BbiqSignalInput";
        public const string DemodLteBw = "DemodLteBw";
        public const string DemodLteLinkType = "DemodLteLinkType";
        public const string ExtGainBtsDb = "ExtGainBtsDb";
        public const string ExtGainMsDb = "ExtGainMsDb";
        public const string InputPort = "InputPort";
    }
}
