// Stand-in for the noise figure engine's UncertaintyCalcDut enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertaintyCalcDut {
        Amplifier,
        Converter,
        Mixer,
    }
}
