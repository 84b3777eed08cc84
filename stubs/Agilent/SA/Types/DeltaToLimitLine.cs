// Stand-in for the host's DeltaToLimitLine enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum DeltaToLimitLine {
        Limit1,
        Limit2,
        Limit3,
        Limit4,
        Limit5,
        Limit6
    }
}
