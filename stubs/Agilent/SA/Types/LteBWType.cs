// Stand-in for the host's LteBWType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LteBWType {
        LteNbIot
    }
}
