// Stand-in for the host's Tx band spur marker kinds the marker menu offers.
namespace Agilent.SA.Measurements.TxSpur {
    public enum MarkerTypes { normal, reference, noise }
}
