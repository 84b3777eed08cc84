// Stand-in for the noise figure engine's MarkerTraceEnum enum: the choices its parameter holds (Trace1 and Trace2 are 1 and 2, as the trace panel reads them).
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum MarkerTraceEnum {
        Trace,
        Trace1,
        Trace2,
        DUT1,
        ENR,
        Result1,
        Result2,
    }
}
