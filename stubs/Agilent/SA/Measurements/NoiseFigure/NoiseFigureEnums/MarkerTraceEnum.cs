// Stand-in for the noise figure engine's MarkerTraceEnum enum: the choices its parameter holds (Trace1 and Trace2 are 1 and 2, as the trace panel reads them; the graphs' and the zoom's names of a trace are that trace's value).
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum MarkerTraceEnum {
        Trace1 = 1,
        Trace2,
        Trace = Trace1,
        DUT1 = Trace1,
        ENR = Trace2,
        Result1 = Trace1,
        Result2 = Trace2,
    }
}
