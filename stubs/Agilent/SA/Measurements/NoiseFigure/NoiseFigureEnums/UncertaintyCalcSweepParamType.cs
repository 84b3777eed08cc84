// Stand-in for the noise figure engine's UncertaintyCalcSweepParamType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertaintyCalcSweepParamType {
        DutGain,
        DutInputMatch,
        DutNF,
        DutNf,
        DutOutputMatch,
    }
}
