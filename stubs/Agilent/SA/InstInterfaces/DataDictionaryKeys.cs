// Stand-in for the host's common dictionary names of a measurement's display settings.
namespace Agilent.SA.InstInterfaces {
    public static class DataDictionaryKeys {
        public const string c_DirtyMarker = "DirtyMarker";
        public const string c_RefLevelOffset = "ReferenceLevelOffset";
        public const string c_YAxisUnit = "Y Axis Unit";
        public const string c_YRefPosition = "YRefPosition";
        public const string c_YRefValue = "YRefValue";
        public const string c_YScalePerDiv = "YScalePerDiv";
    }
}
