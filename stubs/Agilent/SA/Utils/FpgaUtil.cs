// Stand-in for the host's FPGA helper: which instrument FPGA images are loaded; no instrument is here, so none is.
namespace Agilent.SA.Utils {
    public static class FpgaUtil {
        public static bool TimeDomainScanFpgaIsLoaded { get { return false; } }
    }
}
