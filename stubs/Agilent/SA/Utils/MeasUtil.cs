// Stand-in for the host's measurement utilities (their nested helpers are added as the code calls them).
namespace Agilent.SA.Utils {
    public static class MeasUtil {
    }
}
