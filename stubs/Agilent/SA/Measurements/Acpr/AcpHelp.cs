// Stand-in for the host's help topics of the ACP offset and limit keys.
namespace Agilent.SA.Measurements.Acpr {
    public enum AcpHelp {
        Limits,
        LimitsSoftPanel,
        AbsoluteLimits,
        CarrRelLimit,
        PsdRelLimit,
        FailCondition,
        OffsetDefine,
    }
}
