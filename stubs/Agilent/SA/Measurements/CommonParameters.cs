// Stand-in for the host's common parameter names: the marker names each measurement's dictionary holds.
namespace Agilent.SA.Measurements {
    public static class CommonParameters {
        public static class Marker {
            public const string MarkerXValue = "MarkerXValue";
            public const string MarkerYValue = "MarkerYValue";

            public static class SpecialNames {
                public const string DirtyMarker = "DirtyMarker";
            }
        }
    }
}
