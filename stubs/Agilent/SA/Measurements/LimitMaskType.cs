// Stand-in for the host's LimitMaskType: the standard or a custom limit mask.
namespace Agilent.SA.Measurements {
    public enum LimitMaskType {
        Standard, Custom,
    }
}
