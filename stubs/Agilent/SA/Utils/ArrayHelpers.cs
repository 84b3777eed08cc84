// Stand-in for the host's array helpers (imported under an alias; no member is called by the built files).
namespace Agilent.SA.Utils {
    public static class ArrayHelpers {
    }
}
