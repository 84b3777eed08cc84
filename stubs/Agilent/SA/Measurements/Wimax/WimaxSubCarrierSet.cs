// Stand-in for the host's WiMAX subcarrier selection enum: the choices the code names.
namespace Agilent.SA.Measurements.Wimax {
    public enum WimaxSubCarrierSet {
        All,
        Pilots,
        One,
    }
}
