// Stand-in for the host's VSA name strings: the data-dictionary keys of the per-trace settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringTrace {
        public const string Aperture = "Aperture";
        public const string DataName = "DataName";
        public const string DemodFreqUnit = "DemodFreqUnit";
        public const string DemodShow2DAvgLine = "DemodShow2DAvgLine";
        public const string DemodStateShape = "DemodStateShape";
        public const string DemodStateSize = "DemodStateSize";
        public const string DemodSymbolShape = "DemodSymbolShape";
        public const string DemodTblFormat = "DemodTblFormat";
        public const string DemodTimeUnit = "DemodTimeUnit";
        public const string NumTraces = "NumTraces";
        public const string ObwPower = "ObwPower";
        public const string PhsOffset = "PhsOffset";
        public const string UnwrapRef = "UnwrapRef";
        public const string VectXCtr = "VectXCtr";
        public const string XEyeLength = "XEyeLength";
        public const string XLeft = "XLeft";
        public const string XRefPos = "XRefPos";
        public const string XRefValue = "XRefValue";
        public const string XRight = "XRight";
        public const string XScaleAuto = "XScaleAuto";
        public const string XWidth = "XWidth";
        public const string YAutoScale = "YAutoScale";
        public const string YCoordinate = "YCoordinate";
        public const string YLogRatio = "YLogRatio";
        public const string YPerDiv = "YPerDiv";
        public const string YRefLevel = "YRefLevel";
        public const string YRefPos = "YRefPos";
        public const string YRefPosEnum = "YRefPosEnum";
        public const string YRefTrackRange = "YRefTrackRange";
        public const string YRefVisible = "YRefVisible";
        public const string YUnit = "YUnit";
    }
}
