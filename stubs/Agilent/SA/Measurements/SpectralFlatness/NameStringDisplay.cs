// Stand-in for the host's spectral flatness display names: the view's and its results' names, and the flag the
// measurement sets when new results are there.
namespace Agilent.SA.Measurements.SpectralFlatness {
    public static class NameStringDisplay {
        public const string ResultUpdate = "ResultUpdate";
        public const string ViewName = "SpectralFlatView";
        public const string AbsTraceView = "SpectralFlatAbsTraceView";
        public const string TextView = "SpectralFlatTextView";
    }
}
