// Stand-in for the host graph's y units.
namespace Agilent.SA.Graph {
    public enum YUnitType {
        dBm,
        dB,
        Volt,
        Hz
    }
}
