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
        Log10,
    }
}
