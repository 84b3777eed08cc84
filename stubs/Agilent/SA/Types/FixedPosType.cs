// Stand-in for the host's FixedPosType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum FixedPosType {
        X,
        Y,
        Z
    }
}
