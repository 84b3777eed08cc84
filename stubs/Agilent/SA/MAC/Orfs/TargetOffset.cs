// Stand-in for the host's ORFS target offset: the lower, upper or both offsets.
namespace Agilent.SA.MAC.Orfs {
    public enum TargetOffset {
        Both,
        Lower,
        Upper,
    }
}
