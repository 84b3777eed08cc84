// Stand-in for the host's PRACHPreambleFormat enum: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum PRACHPreambleFormat {
        Off,
        SRS,
    }
}
