// Stand-in for the host's application framework object (the time slot panel names it, and takes nothing from it).
namespace Agilent.UXD.Framework {
    public static class ApplicationFramework {
    }
}
