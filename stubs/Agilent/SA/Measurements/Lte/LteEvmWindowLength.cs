// Stand-in for the LTE measurements' EVM window length enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteEvmWindowLength {
        ThreeGpp,
        Custom,
        _3GPPCompatible = ThreeGpp,
    }
}
