// Stand-in for the host's LimitLines choices of the FrequencyScan measurement: the members its panels name (the export menu names the six lines Line1 to Line6).
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum LimitLines {
        Limit1,
        Limit2,
        Limit3,
        Limit4,
        Limit5,
        Limit6,
        Line1 = Limit1,
        Line2 = Limit2,
        Line3 = Limit3,
        Line4 = Limit4,
        Line5 = Limit5,
        Line6 = Limit6,
    }
}
