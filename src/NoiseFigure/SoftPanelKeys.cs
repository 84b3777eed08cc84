namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Positions of the ENR table panel's keys.
    /// </summary>
    internal enum SoftPanelKeys
    {
        SerialKey,
        ModelIdKey,
        EditKey,
        ReadFromSNSKey,
        ClearTableKey,
    }
}
