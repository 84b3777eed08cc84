// Stand-in for the LTE measurements' channel condition enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteChannelCondition {
        Normal,
        Extreme,
    }
}
