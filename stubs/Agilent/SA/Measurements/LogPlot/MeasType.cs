// Stand-in for the host's log plot measurement types.
namespace Agilent.SA.Measurements.LogPlot {
    public enum MeasType {
        PhaseNoise,
        DANLFloor,
        Spur,
    }
}
