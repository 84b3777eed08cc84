// Stand-in for the LTE measurements' cell ID mode enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteCellIdMode {
        Auto,
        Manual,
        Combined,
    }
}
