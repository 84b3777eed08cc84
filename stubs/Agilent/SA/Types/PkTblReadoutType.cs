// Stand-in for the host's PkTblReadoutType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PkTblReadoutType {
        All,
        AboveDL,
        BelowDL
    }
}
