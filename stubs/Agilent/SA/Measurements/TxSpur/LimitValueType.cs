// Stand-in for the host's Tx band spur limit kinds: an absolute level or one relative to the carrier.
namespace Agilent.SA.Measurements.TxSpur {
    public enum LimitValueType { dBm, dBc }
}
