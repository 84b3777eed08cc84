// Stand-in for the host WLAN demodulation engine's HdrState11nLSig enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum HdrState11nLSig {
        Complete,
        DecodedOK,
        k11nValid
    }
}
