// Stand-in for the host's help topic numbers of the cdma2000 rho keys (ViewModeSoftKeys): one a key the container names, each its own number.
namespace Agilent.SA.Measurements {
    public enum ViewModeSoftKeys {
        BandWidth = 27001,
        TraceDetector = 27002,
        XScale = 27003,
        YscaleAutoevm = 27004,
        YscaleAutomag = 27005,
        YscaleAutophase = 27006,
    }
}
