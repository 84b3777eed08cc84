namespace Agilent.SA.Measurements.DemodDig
{
    /// <summary>
    /// The display presets of the digital demodulation screen, numbered as the preset-view
    /// parameter.
    /// </summary>
    internal enum DemodViewPresets
    {
        Standard,
        SymbolConst
    }
}
