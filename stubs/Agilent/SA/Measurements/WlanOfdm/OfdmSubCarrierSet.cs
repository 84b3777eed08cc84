// Stand-in for the host's WLAN OFDM subcarrier selection enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanOfdm {
    public enum OfdmSubCarrierSet {
        All,
        Pilots,
        Single,
        User = Single,
    }
}
