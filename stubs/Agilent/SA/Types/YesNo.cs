// Stand-in for the host's instrument setting YesNo: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum YesNo {
        No,
        Yes,
    }
}
