// Stand-in for the host's SEM measurement utilities: which modes measure non-contiguous carriers (the
// multi-standard radio and LTE-Advanced modes), whose offset menus add the inner offsets.
namespace Agilent.SA.Measurements.Sem {
    public static class SemUtilities {
        public static bool SupportNonContiguous(MeasMode mode) {
            return mode == MeasMode.Msrapps || mode == MeasMode.FddLteAdvSem || mode == MeasMode.TddLteAdvSem;
        }
    }
}
