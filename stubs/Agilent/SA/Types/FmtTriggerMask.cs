// Stand-in for the host's FmtTriggerMask enum: which frequency mask a trigger watches.
namespace Agilent.SA.Types {
    public enum FmtTriggerMask {
        Upper,
        Lower,
        Both
    }
}
