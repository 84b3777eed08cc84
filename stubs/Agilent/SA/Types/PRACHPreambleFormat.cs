// Stand-in for the host's PRACHPreambleFormat enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PRACHPreambleFormat {
        Off
    }
}
