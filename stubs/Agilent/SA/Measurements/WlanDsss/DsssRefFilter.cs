// Stand-in for the host's WLAN DSSS reference filter enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanDsss {
    public enum DsssRefFilter {
        Rect,
        Gaussian,
        RaisedCos,
    }
}
