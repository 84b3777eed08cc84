// Stand-in for the noise figure engine's UncertaintyCalcExtPreamp enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertaintyCalcExtPreamp {
        Auto,
        InstNotDut,
        Manual,
        None,
    }
}
