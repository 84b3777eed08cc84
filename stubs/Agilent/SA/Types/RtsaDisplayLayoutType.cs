// Stand-in for the host's RTSA display layouts: the choices the code names.
namespace Agilent.SA.Types {
    public enum RtsaDisplayLayoutType {
        kLayoutSingle,
        kLayoutDualHorz,
        kLayoutDualVert,
        kLayoutThreeHorz,
        kLayoutThreeVert,
        kLayoutQuad,
    }
}
