// Stand-in for the noise figure engine's Diagram enum: which set-up diagram is shown.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum Diagram {
        Measurement,
        Calibration,
        Measure,
    }
}
