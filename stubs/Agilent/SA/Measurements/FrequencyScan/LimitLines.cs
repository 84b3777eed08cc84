// Stand-in for the host's LimitLines choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum LimitLines {
        Limit1,
        Limit2,
        Limit3,
        Limit4,
        Limit5,
        Limit6,
        Line1,
        Line2,
        Line3,
        Line4,
        Line5,
        Line6,
    }
}
