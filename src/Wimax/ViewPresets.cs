namespace Agilent.SA.Measurements.Wimax
{
    /// <summary>
    /// The display presets of the View/Display keys, numbered as the preset-view parameter. The
    /// view container names each layout by what it shows (Default, EVMSpec, CCDF, CPEVM); the
    /// panel names the same four by its keys.
    /// </summary>
    internal enum ViewPresets
    {
        PresetBasic,
        PresetEVM,
        PresetPower,
        PresetDiag,
        Default = PresetBasic,
        EVMSpec = PresetEVM,
        CCDF = PresetPower,
        CPEVM = PresetDiag
    }
}
