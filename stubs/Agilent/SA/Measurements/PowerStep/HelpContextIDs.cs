// Stand-in for the host's power step help topics: one number a menu or key.
namespace Agilent.SA.Measurements.PowerStep {
    public static class HelpContextIDs {
        public const int CaptureIntervalMenu = 1;
        public const int MeasDelayKey = 2;
        public const int MeasIntvlKey = 3;
        public const int MeasMenu = 4;
        public const int PCGLengthKey = 5;
        public const int RrcFilterAutoKey = 6;
        public const int RrcFilterMenu = 7;
        public const int RrcFilterOnKey = 8;
        public const int SlotFormatKey = 9;
        public const int SlotFormatMenu = 10;
        public const int SlotOffsetKey = 11;
        public const int SlotPowerMenu = 12;
        public const int SyncStartSltKey = 13;
    }
}
