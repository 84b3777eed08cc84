// Stand-in for the host's UpdateDisplayType choices of the IFMonitorSpectrum measurement: the members its panels name.
namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public enum UpdateDisplayType {
        Background,
        BlockView,
        TraceOn,
        View,
    }
}
