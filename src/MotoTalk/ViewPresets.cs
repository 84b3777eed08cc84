namespace Agilent.SA.Measurements.MotoTalk
{
    /// <summary>
    /// View presets
    /// </summary>
    internal enum ViewPresets
    {
        /// <summary>
        /// Standard
        /// </summary>
        Standard,
    }
}
