namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// The display presets of the View/Display keys, numbered as the preset-view parameter.
    /// </summary>
    internal enum ViewPresets
    {
        Basic,
        EVM,
        Power,
        Diag
    }
}
