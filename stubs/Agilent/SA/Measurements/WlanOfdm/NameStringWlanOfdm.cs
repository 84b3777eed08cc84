// Stand-in for the host's WLAN OFDM name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.WlanOfdm {
    public static class NameStringWlanOfdm {
        public const string DataModAuto = "WlanOfdmDataModAuto";
        public const string DataModFormat = "WlanOfdmDataModFormat";
        public const string EqTraining = "WlanOfdmEqTraining";
        public const string GuardInterval = "WlanOfdmGuardInterval";
        public const string MaxResultLen = "WlanOfdmMaxResultLen";
        public const string MeasInterval = "WlanOfdmMeasInterval";
        public const string MeasOffset = "WlanOfdmMeasOffset";
        public const string Normalize = "WlanOfdmNormalize";
        public const string PilotTrackAmpl = "WlanOfdmPilotTrackAmpl";
        public const string PilotTrackPhase = "WlanOfdmPilotTrackPhase";
        public const string PilotTrackTiming = "WlanOfdmPilotTrackTiming";
        public const string PresetToStandard = "WlanOfdmPresetToStandard";
        public const string PresetView = "WlanOfdmPresetView";
        public const string ResultLen = "WlanOfdmResultLen";
        public const string ResultLenAuto = "WlanOfdmResultLenAuto";
        public const string SearchLen = "WlanOfdmSearchLen";
        public const string Standard = "WlanOfdmStandard";
        public const string SubCarrierNum = "WlanOfdmSubCarrierNum";
        public const string SubCarrierSet = "WlanOfdmSubCarrierSet";
        public const string SubCarrierSpacing = "WlanOfdmSubCarrierSpacing";
        public const string SymbolTimeAdjust = "WlanOfdmSymbolTimeAdjust";
        public const string SyncType = "WlanOfdmSyncType";
    }
}
