// Stand-in for the noise figure engine's SideBandTypes enum: the sideband of a frequency converter.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum SideBandTypes {
        Lower,
        Upper,
        DSB,
    }
}
