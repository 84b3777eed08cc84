// Stand-in for the host's marker constants: the number of markers a measurement has.
namespace Agilent.SA.Measurements {
    public static class MarkerConstants {
        public const int NUMBER_OF_MARKERS = 12;
    }
}
