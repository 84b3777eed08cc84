// Stand-in for the host's ScaleTypeEnum: an EMI measurement's frequency axis, linear or logarithmic.
namespace Agilent.SA.Measurements {
    public enum ScaleTypeEnum {
        Linear,
        Logarithmic,
    }
}
