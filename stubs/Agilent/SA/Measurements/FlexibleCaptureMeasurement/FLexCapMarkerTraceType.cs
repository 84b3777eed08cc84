// Stand-in for the host's flexible capture measurement's FLexCapMarkerTraceType: the choices its parameter holds.
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public enum FLexCapMarkerTraceType {
        Average,
        Maximum,
        Minimum,
    }
}
