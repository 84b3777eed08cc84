// Stand-in for the engine's names of the data dictionary entries that every measurement holds.
namespace Agilent.SA.Measurements {
    public static class DataNames {
        public const string MeasConfig = "MeasConfig";
        public const string MarkerState = "MarkerState";
        public const string MarkerY = "MarkerY";
        public const string ScreenAnnotState = "ScreenAnnotState";
    }
}
