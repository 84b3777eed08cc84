// Stand-in for the host's WLAN DSSS standard enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanDsss {
    public enum DsssStandards {
        None,
        Ieee11b,
        Ieee11g,
    }
}
