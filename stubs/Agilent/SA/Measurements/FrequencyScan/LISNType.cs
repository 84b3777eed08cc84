// Stand-in for the host's LISNType choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum LISNType {
        DomesticLISN,
        ENV216,
        ESH2Z5,
        ESH2Z5a,
        OFF,
        None = OFF,
    }
}
