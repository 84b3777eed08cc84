// Stand-in for the host's 802.11b/g (DSSS/CCK/PBCC) modulation formats: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum WLAN11bgModFormat {
        Auto,
        Dsss1M,
        Dsss2M,
        Cck55M,
        Cck11M,
        Pbcc55M,
        Pbcc11M,
        Pbcc22M,
        Pbcc33M,
    }
}
