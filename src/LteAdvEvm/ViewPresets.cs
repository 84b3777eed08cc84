namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// The display presets of the View/Display keys, numbered as the preset-view parameter
    /// ("DemodLTEPresetView"). The view container names each layout by what it shows; the panel
    /// names the same ones by its key labels.
    /// </summary>
    public enum ViewPresets
    {
        Spectrogram,
        TablesView,
        ErrorView,
        ConstellationView,
        PreEq,
        CrossCCSummary,
        DerotConstellationView,
        TxMimoMeasView,
        Basic = Spectrogram,
        MeasSummary = TablesView,
        CCSlot = ErrorView,
        Subcarrier = ConstellationView,
        Mimo = PreEq,
        CrossCarriers = CrossCCSummary
    }
}
