// Stand-in for the host's Tx band spur measurement types: examine every segment, or the full segments only.
namespace Agilent.SA.Measurements.TxSpur {
    public enum MeasType { Examine, Full }
}
