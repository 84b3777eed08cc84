// Stand-in for the LTE measurements' EVM minimization enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteEvmMinimization {
        Off,
        On,
        ThreeGpp,
        Tracking,
    }
}
