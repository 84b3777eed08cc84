// Stand-in for the LTE measurements' UE-RS weights display mode enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteUersWeightsDisplayModeType {
        Hz15000,
        Hz7500,
    }
}
