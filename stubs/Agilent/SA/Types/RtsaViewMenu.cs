// Stand-in for the host's RTSA view choices: the views the code names.
namespace Agilent.SA.Types {
    public enum RtsaViewMenu {
        NormView,
        NormSpectView,
        HistView,
        HistSpectView,
        TraceZoomView,
        ZoneSpanView,
        PvtView,
        PvtRtSpectrumView,
        PvtRtSpectrumSpectrogramView,
        Pvt_Spectrum,
        Pvt_RtSpectrum,
        Fmt_Spectrum,
        Fmt_Density,
        Fmt_Pvt
    }
}
