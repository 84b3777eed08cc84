namespace Agilent.SA.Measurements.Vector
{
    /// <summary>
    /// The display presets of the vector screen's View/Display keys, numbered as the preset-view
    /// parameter.
    /// </summary>
    internal enum VectorViewPresets
    {
        Standard,
        PaStatistical
    }
}
