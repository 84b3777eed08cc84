// Stand-in for the host's enumEmiLimitLines enum: the six EMI limit lines.
namespace Agilent.SA.Measurements {
    public enum enumEmiLimitLines {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Limit1 = One,
        Limit2 = Two,
        Limit3 = Three,
        Limit4 = Four,
        Limit5 = Five,
        Limit6 = Six,
    }
}
