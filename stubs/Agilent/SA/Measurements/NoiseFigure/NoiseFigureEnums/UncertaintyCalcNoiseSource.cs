// Stand-in for the noise figure engine's UncertaintyCalcNoiseSource enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertaintyCalcNoiseSource {
        A346A,
        A346B,
        A346C,
        Auto,
        AutoSns,
        Hp,
        Manual,
    }
}
