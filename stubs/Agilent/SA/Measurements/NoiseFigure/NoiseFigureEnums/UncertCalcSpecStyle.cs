// Stand-in for the noise figure engine's UncertCalcSpecStyle enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum UncertCalcSpecStyle {
        Eightieth_Percentile,
        EightyFifth,
        Fixed,
        Max,
        Maximum,
        Mean,
        Median,
        NightyFifth,
        Ninety_Fifth_Percentile,
        Percentile80,
        Percentile95,
        Triangle,
        Typical,
        Uniform,
        Warranted,
    }
}
