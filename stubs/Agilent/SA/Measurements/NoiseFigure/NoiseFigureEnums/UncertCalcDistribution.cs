// Stand-in for the noise figure engine's UncertCalcDistribution enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertCalcDistribution {
        Fixed,
        Gaussian,
        Rayleigh,
        Triangle,
        Uniform,
    }
}
