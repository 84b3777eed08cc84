// Stand-in for the host's WiMAX data modulation detection enum: the choices the code names.
namespace Agilent.SA.Measurements.Wimax {
    public enum WimaxSubCarrierModType {
        AUTO_OFF,
        AUTO_ON,
        AUTO_ONCE,
    }
}
