// Stand-in for the host's log plot dictionary names shared with the other measurements.
namespace Agilent.SA.Measurements.LogPlot {
    public static class DataDictionaryConstants {
        public const string SelectedMarker = "SelectedMarker";
    }
}
