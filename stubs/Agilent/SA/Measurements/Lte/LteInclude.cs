// Stand-in for the LTE measurements' include choice enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteInclude {
        Excluded,
        Included,
        BySyncType,
    }
}
