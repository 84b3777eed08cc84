// Stand-in for the host's GpsaViewType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum GpsaViewType {
        Default,
        ZoneSpan,
        TraceZoom,
        LimitTableEdit,
        AmpcorTableEdit,
        MPAdapterAmpcorTableEdit,
        EscSelectSource,
        EscOSCalc,
        ExtMixSetup,
        Spectrogram,
        PeakTable,
        MarkerTable,
        BHPowVsAmplt,
        BHPowVsFreq,
        IF,
        Zone,
        Other,
        Spectrum,
        SpectrumModulation,
        DensityClear,
        DensityBlack
    }
}
