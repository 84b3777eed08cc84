// Stand-in for the noise figure engine's CalType enum: which calibration the measurement applies.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum CalType {
        Internal,
        User,
        Manual,
    }
}
