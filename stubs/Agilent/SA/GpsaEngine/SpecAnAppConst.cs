// Stand-in for the host's spectrum analyzer names: keys of the peak table and display line settings.
namespace Agilent.SA.GpsaEngine {
    public static class SpecAnAppConst {
        public const string PeakReadout = "PeakReadout";
        public const string PeakSort = "PeakSort";
        public const string PeakTableOn = "PeakTableOn";
        public const string DeltaToLimitOn = "DeltaToLimitOn";
        public const string DeltaLimitLine = "DeltaLimitLine";
        public const string DisplayLineValue = "DisplayLineValue";
        public const string ZeroSpanBoolean = "ZeroSpanBoolean";
    }
}
