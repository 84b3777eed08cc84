// Stand-in for the host's measurement utility class: only named by a using alias in the built files.
namespace Agilent.SA.Utils {
    public static class MeasUtil {
    }
}
