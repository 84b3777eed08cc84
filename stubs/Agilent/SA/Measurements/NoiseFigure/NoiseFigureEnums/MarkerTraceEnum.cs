// Stand-in for the noise figure engine's MarkerTraceEnum enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum MarkerTraceEnum {
        DUT1,
        ENR,
        Result1,
        Result2,
        Trace,
        Trace1,
        Trace2,
    }
}
