// Stand-in for the host's MeasResultAmpCorrMode choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum MeasResultAmpCorrMode {
        DescriptionComment,
        FullData,
        Off,
    }
}
