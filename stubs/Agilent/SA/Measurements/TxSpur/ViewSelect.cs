// Stand-in for the host's Tx band spur view selection: the segment of the transmit band shown.
namespace Agilent.SA.Measurements.TxSpur {
    public enum ViewSelect { Lowest, LowAdj, UpAdj, Highest }
}
