// Stand-in for the host's DeltaMarkerScale choices of the LogPlot measurement: the members its panels name.
namespace Agilent.SA.Measurements.LogPlot {
    public enum DeltaMarkerScale {
        Absolute,
        Decade,
        DecadeSlope,
        Logarithmic,
        Octave,
        OctaveSlope,
    }
}
