// Stand-in for the host's names of the instrument's shared data objects in a measurement's dictionary.
namespace Agilent.SA.InstInterfaces {
    public static class InstrumentDataNames {
        public const string ViewCenterFreq = "ViewCenterFreq";
        public const string ViewSpan = "ViewSpan";
        public const string YScalePerDiv = "YScalePerDiv";
        public const string DirtyMarker = "DirtyMarker";
        public const string YRefPosition = "YRefPosition";
    }
}
