// Stand-in for the host's WLAN summary measurements' view choice: the result metrics or the parameter list.
namespace Agilent.SA.Measurements.WLANSA {
    public enum WLSViewSelect {
        ResultView,
        ParamView
    }
}
