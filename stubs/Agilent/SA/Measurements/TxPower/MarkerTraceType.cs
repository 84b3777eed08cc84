// Stand-in for the engine's marker traces of the transmit power measurement (numbered from 1, as the graph's traces from 0).
namespace Agilent.SA.Measurements.TxPower {
    public enum MarkerTraceType {
        Average = 1,
        MaxHold = 2,
        MinHold = 3,
    }
}
