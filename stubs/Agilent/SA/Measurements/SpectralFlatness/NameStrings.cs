// Stand-in for the host's spectral flatness name strings: the names of the measurement's settings and results
// in its data dictionary.
namespace Agilent.SA.Measurements.SpectralFlatness {
    public static class NameStrings {
        public const string FilterType = "IFFilterType";
        public const string InfoBw = "InfoBw";
        public const string LimitLineName = "LimitLine";
        public const string UpperLimitA = "UpperLimitA";
        public const string LowerLimitA = "LowerLimitA";
        public const string UpperLimitB = "UpperLimitB";
        public const string LowerLimitB = "LowerLimitB";
        public const string MarkerCouple = "CoupleMarkers";
        public const string MarkerRelativeTo = "ReferenceTo";
        public const string MarkerSelected = "SelectedMarker";
        public const string MarkerState = "MarkerState";
        public const string MarkerType = "MarkerTypeEnum";
        public const string MarkerXPos = "MarkerXPosition";
        public const string MarkerYValue = "MarkerYValue";
        public const string MaxValueInUpperA = "MaxValueInUpperA";
        public const string MaxDeltaToUpperA = "MaxDeltaToUpperA";
        public const string MaxIndexInUpperA = "MaxIndexInUpperA";
        public const string MaxAPass = "MaxAPass";
        public const string MinValueInLowerA = "MinValueInLowerA";
        public const string MinDeltaToLowerA = "MinDeltaToLowerA";
        public const string MinIndexInLowerA = "MinIndexInLowerA";
        public const string MinAPass = "MinAPass";
        public const string MaxValueInUpperB = "MaxValueInUpperB";
        public const string MaxDeltaToUpperB = "MaxDeltaToUpperB";
        public const string MaxIndexInUpperB = "MaxIndexInUpperB";
        public const string MaxBPass = "MaxBPass";
        public const string MinValueInLowerB = "MinValueInLowerB";
        public const string MinDeltaToLowerB = "MinDeltaToLowerB";
        public const string MinIndexInLowerB = "MinIndexInLowerB";
        public const string MinBPass = "MinBPass";
        public const string MaxDeviation = "MaxDeviation";
        public const string MirrorSpectrum = "MirrorSpectrum";
        public const string OFDMRaidoInfo = "OFDMRaidoInfo";
        public const string OFDMStdOut = "OFDMStdOut";
        public const string PassFail = "PassFail";
        public const string SpectralFlatnessResult = "SpectralFlatnessResult";
        public const string SycnSequence = "SyncSequence";
        public const string TimeAdj = "TimeAdj";
        public const string TimeSearchLength = "TimeSearchLength";
        public const string XAutoScale_RfEnv = "XAutoScale_RfEnv";
        public const string XRefLevel_RfEnv = "XRefLevel_RfEnv";
        public const string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public const string XScalePerDiv_RfEnv = "XScalePerDiv_RfEnv";
        public const string YAutoScale_RfEnv = "YAutoScale_RfEnv";
        public const string YRefLevel_RfEnv = "YRefLevel_RfEnv";
        public const string YRefPosition_RfEnv = "YRefPosition_RfEnv";
        public const string YScalePerDiv_RfEnv = "YScalePerDiv_RfEnv";
    }
}
