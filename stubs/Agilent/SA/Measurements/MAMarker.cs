// Stand-in for the host's measure-at-marker check: it needs preselector hardware, which the stand-in analyzer has not.
namespace Agilent.SA.Measurements {
    public static class MAMarker {
        public static bool CheckMaMAvailable(bool postMessage) {
            return false;
        }
    }
}
