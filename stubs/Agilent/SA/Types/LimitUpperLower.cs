// Stand-in for the host's LimitUpperLower enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LimitUpperLower {
        UpperLimitType,
        Upper
    }
}
