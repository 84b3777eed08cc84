// Stand-in for the LTE measurements' cyclic prefix length enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteCpLengthMode {
        Auto,
        Normal,
        Extended,
    }
}
