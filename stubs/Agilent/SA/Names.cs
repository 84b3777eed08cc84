// Stand-in for the host's mode-wide setting names (EMC standard, radio standard, Bluetooth packet type).
namespace Agilent.SA {
    public static class Names {
        public const string CurrDetectorBarPower = "CurrDetectorBarPower";
        public const string MaxHoldTime = "MaxHoldTime";
        public const string MaxHoldTimeType = "MaxHoldTimeType";
        public const string EmcStandard = "EmcStandard";
        public const string RadioStandard = "RadioStd";
        public const string BluetoothPacketType = "BluetoothPacketType";
        public const string BargraphDetector = "BargraphDetector";
        public const string BargraphLimitAmplitude = "BargraphLimitAmplitude";
        public const string BargraphLimitDisplay = "BargraphLimitDisplay";
        public const string BargraphState = "BargraphState";
        public const string CurrDetectorPower = "CurrDetectorPower";
        public const string MaxDetectorPower = "MaxDetectorPower";
        public const string MaxDetectorBarPower = "MaxDetectorBarPower";
        public const string LimitsTableEditorState = "LimitsTableEditorState";
        public const string SelectedLimit = "SelectedLimit";
        public const string LimitYOffset = "LimitYOffset";
        public const string LimitX = "LimitX";
        public const string LimitUpper = "LimitUpper";
        public const string MaxDetectorPowerFreq = "MaxDetectorPowerFreq";
        public const string MeasTime = "MeasTime";
        public const string NFSysLOFreqMode = "NFSysLOFreqMode";
        public const string NoiseFigureLOFixedFreqFake = "LOFixedFreqFake";
        public const string NoiseFigureLOFixedFreqMultiStage = "LOFixedFreqMultiStage";
        public const string NoiseFigureIFFixedFreqMultiStage = "IFFixedFreqMultiStage";
        public const string CisprPreset = "CisprPreset";
        public const string EnableNonStdMeasurements = "EnableNonStdMeasurements";
        public const string Is97d98dBandClass = "Is97d98dBandClass";
        public const string AutoRange = "AutoRange";
        public const string AutoPreamp = "AutoPreamp";
    }
}

