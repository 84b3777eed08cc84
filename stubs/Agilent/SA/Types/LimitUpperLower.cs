// Stand-in for the host's LimitUpperLower enum: a limit line is an upper or a lower limit (Upper is the upper one's other name).
namespace Agilent.SA.Types {
    public enum LimitUpperLower {
        UpperLimitType,
        Lower,
        Upper = UpperLimitType,
        LIMIT_UPPERLOWER_UPPER = UpperLimitType,
    }
}
