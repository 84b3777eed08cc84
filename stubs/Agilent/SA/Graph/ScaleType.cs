// Stand-in for the host's graph axis scale: how an axis of a graph is divided.
namespace Agilent.SA.Graph {
    public enum ScaleType {
        Linear,
        Log,
        Auto,
        LinearRF,
        LogSA,
        Logarithmic,
        LINEAR,
        LOGARITHMIC,
        Frequency,
        Magnitude,
        Agilent_SA_Graph_ScaleType_Db,
        Agilent_SA_Graph_ScaleType_LinearHz,
        Log10,
        dBm,
        LinearXAxis,
        LinearYAxis,
        Decibel,
        LIN = Linear,
        LOG = Log,
    }
}
