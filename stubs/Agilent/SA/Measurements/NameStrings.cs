// Stand-in for the host's names of the EMI measurements' shared actions in their dictionaries.
namespace Agilent.SA.Measurements {
    public static class NameStrings {
        public const string SnapToMeters = "SnapToMeters";
        public const string MAMToList = "MAMToList";
        public const string MetersToSignal = "MetersToSignal";
        public const string MetersToList = "MetersToList";
    }
}
