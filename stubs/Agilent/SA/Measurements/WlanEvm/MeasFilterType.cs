// Stand-in for the host WLAN demodulation engine's MeasFilterType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum MeasFilterType {
        None,
        RootRaisedCosine,
    }
}
