// Stand-in for the host's WLAN DSSS data modulation enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanDsss {
    public enum DsssDataModFmt {
        Barker1,
        Barker2,
        CCK5_5,
        CCK11,
        PBCC5_5,
        PBCC11,
        PBCC22,
        PBCC33,
    }
}
