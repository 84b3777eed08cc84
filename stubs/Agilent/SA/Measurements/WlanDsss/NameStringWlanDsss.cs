// Stand-in for the host's WLAN DSSS name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.WlanDsss {
    public static class NameStringWlanDsss {
        public const string ChipRate = "WlanDsssChipRate";
        public const string ClockAdjust = "WlanDsssClockAdjust";
        public const string DataModAuto = "WlanDsssDataModAuto";
        public const string DataModFormat = "WlanDsssDataModFormat";
        public const string Descramble = "WlanDsssDescramble";
        public const string EqFilt = "WlanDsssEqFilt";
        public const string EqFiltLen = "WlanDsssEqFiltLen";
        public const string FilterBT = "WlanDsssFilterBT";
        public const string MaxResultLen = "WlanDsssMaxResultLen";
        public const string MeasInterval = "WlanDsssMeasInterval";
        public const string MeasOffset = "WlanDsssMeasOffset";
        public const string Normalize = "WlanDsssNormalize";
        public const string PresetToStandard = "WlanDsssPresetToStandard";
        public const string PresetView = "WlanDsssPresetView";
        public const string RefFilterType = "WlanDsssRefFilterType";
        public const string ResultLen = "WlanDsssResultLen";
        public const string ResultLenAuto = "WlanDsssResultLenAuto";
        public const string SearchLen = "WlanDsssSearchLen";
        public const string TrackPhase = "WlanDsssTrackPhase";
    }
}
