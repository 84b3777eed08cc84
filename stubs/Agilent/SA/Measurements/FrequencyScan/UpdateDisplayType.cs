// Stand-in for the host's trace update and display choices of the FrequencyScan measurement.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum UpdateDisplayType {
        UpdateOnDisplayOn,
        UpdateOffDisplayOn,
        UpdateOffDisplayOff,
        UpdateOnDisplayOff,
        TraceOn,
        View,
        BlockView,
        Background,
    }
}
