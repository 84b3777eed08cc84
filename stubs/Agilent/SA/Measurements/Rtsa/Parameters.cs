// Stand-in for the host's RTSA parameter names: the dictionary names the RTSA panels read.
namespace Agilent.SA.Measurements.Rtsa {
    public static class Parameters {
        public const string ActiveWindowName = "ActiveWindowName";
        public const string MarkerTraceNum = "MarkerTraceNum";
        public const string RtsaDisplayLayout = "RtsaDisplayLayout";
        public const string RtsaVirtualMeas = "RtsaVirtualMeas";
        public const string SelectedMarker = "SelectedMarker";
        public const string ViewType = "ViewType";
    }
}
