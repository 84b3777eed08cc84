// Stand-in for the noise figure engine's ViewBlankSelections enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum ViewBlankSelections {
        Background,
        Blank,
        TraceOn,
        View,
    }
}
