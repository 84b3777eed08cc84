// Stand-in for the host's MotoTalk demodulation name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.MotoTalk {
    public static class NameStringDemodMotoTalk {
        public const string AnalysisSlot = "MotoTalkAnalysisSlot";
        public const string BurstSearch = "MotoTalkBurstSearch";
        public const string GaussianBT = "MotoTalkGaussianBT";
        public const string Normalize = "MotoTalkNormalize";
        public const string PresetToStd = "MotoTalkPresetToStd";
        public const string PresetView = "MotoTalkPresetView";
        public const string SearchLength = "MotoTalkSearchLength";
        public const string SymbolRate = "MotoTalkSymbolRate";
    }
}
