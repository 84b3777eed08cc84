// Stand-in for the LTE measurements' MIMO decoding enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteMimoDecoding {
        Disable,
        Enable,
    }
}
