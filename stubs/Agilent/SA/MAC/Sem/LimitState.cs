// Stand-in for the host's spectrum emission mask limit states: the mask from the radio standard, manual limits, or fixed limits.
namespace Agilent.SA.MAC.Sem {
    public enum LimitState {
        STD,
        MAN,
        FixedLimits,
        LimitStd = STD,
    }
}
