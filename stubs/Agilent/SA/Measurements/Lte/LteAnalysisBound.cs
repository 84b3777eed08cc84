// Stand-in for the LTE measurements' analysis boundary enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteAnalysisBound {
        Frame,
        HalfFrame,
        Subframe,
        Slot,
    }
}
