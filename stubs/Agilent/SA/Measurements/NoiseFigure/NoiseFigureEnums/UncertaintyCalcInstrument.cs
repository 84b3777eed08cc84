// Stand-in for the noise figure engine's UncertaintyCalcInstrument enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertaintyCalcInstrument {
        Auto,
        Manual,
        N8973A,
        Nfa,
    }
}
