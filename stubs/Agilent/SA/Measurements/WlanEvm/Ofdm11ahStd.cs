// Stand-in for the host WLAN demodulation engine's Ofdm11ahStd enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum Ofdm11ahStd {
        CoEncodeBcc_Mcs9,
        CoEncodeLdpc_Mcs9,
        OFDM11ah1Mhz,
        OFDM11ah2Mhz,
        OFDM11ahCW2,
        OFDM11ahCW4
    }
}
