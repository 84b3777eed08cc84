// Stand-in for the host's WiMAX demodulation name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.Wimax {
    /// <summary>
    /// Gives each WiMAX demodulation setting a fixed string key, the member name prefixed with
    /// DemodWMAN; the class only holds these constants and does nothing to check whether a
    /// dictionary contains any of them.
    /// </summary>
    public static class NameStringDemodWMAN {
        public const string BW = "DemodWMANBW";
        public const string BWRatio = "DemodWMANBWRatio";
        public const string BWRatioAuto = "DemodWMANBWRatioAuto";
        public const string DataModFmt = "DemodWMANDataModFmt";
        public const string DataModSel = "DemodWMANDataModSel";
        public const string EqTraining = "DemodWMANEqTraining";
        public const string GuardInt = "DemodWMANGuardInt";
        public const string MeasInterval = "DemodWMANMeasInterval";
        public const string MeasOffset = "DemodWMANMeasOffset";
        public const string Normalize = "DemodWMANNormalize";
        public const string PilotTrackAmpl = "DemodWMANPilotTrackAmpl";
        public const string PilotTrackPhase = "DemodWMANPilotTrackPhase";
        public const string PilotTrackTiming = "DemodWMANPilotTrackTiming";
        public const string PresetView = "DemodWMANPresetView";
        public const string PulseSrch = "DemodWMANPulseSrch";
        public const string ResLen = "DemodWMANResLen";
        public const string ResLenMax = "DemodWMANResLenMax";
        public const string ResLenSel = "DemodWMANResLenSel";
        public const string SearchLen = "DemodWMANSearchLen";
        public const string SubCarrierNum = "DemodWMANSubCarrierNum";
        public const string SubCarrierSet = "DemodWMANSubCarrierSet";
        public const string SubchanIdx = "DemodWMANSubchanIdx";
        public const string SymbolTimeAdjust = "DemodWMANSymbolTimeAdjust";
    }
}
