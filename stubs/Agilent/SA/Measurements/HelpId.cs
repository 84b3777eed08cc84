// Stand-in for the host's help topic numbers: the topics the EMI panels name.
namespace Agilent.SA.Measurements {
    public enum HelpId {
        EmiReceiver_Panel_MarkerFunction = 42000,
        EmiReceiver_Panel_MarkerFunction_MarkerZoom,
        EmiReceiver_Panel_MarkerFunction_MarkerZoomOut,
        EmiReceiver_Panel_MarkerFunction_MarkerZoomOutFull,
        Sweep_Control_panel,
        SweepTime,
        Pause,
        Points,
        Sweep_Setup_panel,
        SweepTime_Rules,
    }
}
