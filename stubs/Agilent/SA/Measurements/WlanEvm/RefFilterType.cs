// Stand-in for the host WLAN demodulation engine's RefFilterType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum RefFilterType {
        Gaussian,
        None,
        RootRaisedCosine
    }
}
