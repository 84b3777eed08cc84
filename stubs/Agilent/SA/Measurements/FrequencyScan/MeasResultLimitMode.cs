// Stand-in for the host's MeasResultLimitMode choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum MeasResultLimitMode {
        DescriptionComment,
        FullData,
        Off,
    }
}
