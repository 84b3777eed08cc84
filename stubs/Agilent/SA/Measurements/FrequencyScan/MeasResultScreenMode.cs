// Stand-in for the host's MeasResultScreenMode choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum MeasResultScreenMode {
        ActiveMeas,
        FlatColor,
        Off,
        ThreeDColor,
        WhiteOnBlack,
    }
}
