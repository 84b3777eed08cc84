// Stand-in for the host's log plot marker functions: what a marker measures over its band.
namespace Agilent.SA.Measurements.LogPlot {
    public enum MarkerFunctionType {
        Off,
        Band,
        Residual,
        Averaging,
        Peaks = Off,
        RmsNoise = Band,
        ResidualFm = Residual,
        AveragedNoiseDensity = Averaging,
    }
}
