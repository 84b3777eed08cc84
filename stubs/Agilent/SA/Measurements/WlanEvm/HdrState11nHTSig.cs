// Stand-in for the host WLAN demodulation engine's HdrState11nHTSig enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum HdrState11nHTSig {
        Complete,
        DecodedOK,
        Good,
        k11nValid,
        // No such field in the burst.
        NotPresent
    }
}
