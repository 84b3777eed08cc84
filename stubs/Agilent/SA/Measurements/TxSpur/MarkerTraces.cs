// Stand-in for the host's Tx band spur marker traces: the shown segment's spectrum or its limit line.
namespace Agilent.SA.Measurements.TxSpur {
    public enum MarkerTraces { spectrum, upperLimit }
}
