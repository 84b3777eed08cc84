namespace Agilent.SA.Measurements.WlanOfdm
{
    /// <summary>
    /// The display presets of the View/Display keys, numbered as the preset-view parameter. The
    /// view container names each layout by what it shows (Wlan, Demod, WlanCCDF, Demod2); the
    /// panel names the same four by its key labels.
    /// </summary>
    internal enum ViewPresets
    {
        Basic,
        EVM,
        Power,
        Diagnostic,
        Wlan = Basic,
        Demod = EVM,
        WlanCCDF = Power,
        Demod2 = Diagnostic
    }
}
