// Stand-in for the host's flexible capture name strings: the mode names of the applications a sequence's radio standards need.
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public static class NameStrings {
        public const string ModeLTE = "LTE";
        public const string ModeLTE_TDD = "LTETDD";
    }
}
