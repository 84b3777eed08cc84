// Stand-in for the host's measurement helper class (the baseband I/Q range panel names it, and takes nothing from it).
namespace Agilent.SA.Utils {
    public static class MeasUtil {
    }
}
