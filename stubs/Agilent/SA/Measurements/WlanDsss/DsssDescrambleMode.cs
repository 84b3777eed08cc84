// Stand-in for the host's WLAN DSSS descramble mode enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanDsss {
    public enum DsssDescrambleMode {
        On,
        Off,
        Preamble,
        PreambleHdr,
    }
}
