// Stand-in for the LTE measurements' pilot PRS type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePilotPRSType {
        Normal,
        Normal_2Ant,
    }
}
