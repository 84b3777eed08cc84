// Stand-in for the host's spectral flatness help topics (help context numbers of its panels and keys).
namespace Agilent.SA.Measurements.SpectralFlatness {
    public enum HelpCatalog {
        SweepControlHelp = 45710,
        SweepPause,
        ViewDisplayMenu,
        DisplayMenuHelp,
        ViewDisplayLimits,
        FrequencyScans,
        MarkerSelectLimit,
        XRefLevel,
        XScalePerDiv,
        XRefPositionIQ,
        XAutoScale,
    }
}
