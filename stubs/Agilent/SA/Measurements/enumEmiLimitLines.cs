// Stand-in for the host's enumEmiLimitLines enum: the six EMI limit lines, numbered from 1 (the import takes one off for its index).
namespace Agilent.SA.Measurements {
    public enum enumEmiLimitLines {
        One = 1,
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
