// Stand-in for the host's AgMsaApplicationExtSaId: the ids of the application's shared menus and help topics that the
// WiMAX OFDMA screen names (marker, sweep, trace and display menus).
namespace Agilent.SA.Measurements.SOApps {
    public enum AgMsaApplicationExtSaId {
        LTE_MARKER_TO_MENU,
        LTE_MARKER_FUNCTION_MENU,
        LTE_MARKER_MENU,
        LTE_THREE_PANEL_SWEEP_CONTROL,
        LTE_SWEEP_CONTROL,
        LTE_TRACE_DETECTOR_MENU,
        LTE_DISPLAY,
        LTE_MAIN,
    }
}
