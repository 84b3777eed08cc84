// Stand-in for the host's PRACHPreambleFormat enum: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum PRACHPreambleFormat {
        Off,
        SRS,
        P0,
        P1,
        P2,
        P3,
        P4,
        DSRS,
    }
}
