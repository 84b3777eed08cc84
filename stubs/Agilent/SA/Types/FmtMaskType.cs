// Stand-in for the host's FmtMaskType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum FmtMaskType {
        Upper,
        Lower
    }
}
