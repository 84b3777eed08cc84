// Stand-in for the digital demodulation measurement's parameter names: the dictionary names its screen and panels read.
namespace Agilent.SA.Measurements.DemodDig {
    public static class NameStringDemod {
        public const string ApskRing2Ratio = "DemodApskRing2Ratio";
        public const string ApskRing3Ratio = "DemodApskRing3Ratio";
        public const string ClockDelayAdjust = "DemodClockDelayAdjust";
        public const string CpmIndexUI = "DemodCpmIndexUI";
        public const string DemodFSKDevRef = "DemodDemodFSKDevRef";
        public const string DemodFSKDevRefAuto = "DemodDemodFSKDevRefAuto";
        public const string EqualizerFilterLength = "DemodEqualizerFilterLength";
        public const string EqualizerResetStrobe = "DemodEqualizerResetStrobe";
        public const string EqualizerRunHold = "DemodEqualizerRunHold";
        public const string EqualizerState = "DemodEqualizerState";
        public const string EvmNormalizeRef = "DemodEvmNormalizeRef";
        public const string FilterAlpha = "DemodFilterAlpha";
        public const string LowSNR = "DemodLowSNR";
        public const string MeasFilterReg = "DemodMeasFilterReg";
        public const string MeasFilterType = "DemodMeasFilterType";
        public const string NormEqConvergence = "DemodNormEqConvergence";
        public const string Normalize = "DemodNormalize";
        public const string NumSymbols = "DemodNumSymbols";
        public const string OutputPtsPerSymbol = "DemodOutputPtsPerSymbol";
        public const string PPSCoupled = "DemodPPSCoupled";
        public const string PresetToStandard = "DemodPresetToStandard";
        public const string PresetView = "DemodPresetView";
        public const string PulseSearch = "DemodPulseSearch";
        public const string RefFilterReg = "DemodRefFilterReg";
        public const string RefFilterType = "DemodRefFilterType";
        public const string SearchLength = "DemodSearchLength";
        public const string SymbolRate = "DemodSymbolRate";
        public const string SyncOffset = "DemodSyncOffset";
        public const string SyncPattern = "DemodSyncPattern";
        public const string SyncSearch = "DemodSyncSearch";
        public const string Type = "DemodType";
        public const string UserRotate = "DemodUserRotate";
    }
}
