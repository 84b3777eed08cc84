// Stand-in for the host's GpsaViewMenu enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum GpsaViewMenu {
        Full,
        MeasPlusDisplay,
        Standard,
        Spectrogram,
        TraceZoom,
        ZoneSpan
    }
}
