// Stand-in for the host's flexible capture measurement's FLexCapMarkerTraceType: the choices its parameter holds,
// numbered from 1 (the marker handler takes the graph trace at value - 1).
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public enum FLexCapMarkerTraceType {
        Average = 1,
        Maximum,
        Minimum,
    }
}
