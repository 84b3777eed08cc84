// Stand-in for the host's ORFS limit exception type: how exceptions to the limits are counted.
namespace Agilent.SA.MAC.Orfs {
    public enum TestLimitExceptionType {
        Fixed,
        Adaptive,
        Auto1,
        Auto2,
        Custom,
        CustomProfile,
    }
}
