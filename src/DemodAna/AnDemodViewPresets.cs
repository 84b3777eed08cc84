namespace Agilent.SA.Measurements.DemodAna
{
    /// <summary>
    /// The display presets of the analog demodulation screen, numbered as the preset-view
    /// parameter: the standard view (demod and channel spectrum and time) and the statistics
    /// view (CCDF and time), named by the View/Display keys as Std and Stat.
    /// </summary>
    internal enum AnDemodViewPresets
    {
        Default,
        DemodAndTime,
        Std = Default,
        Stat = DemodAndTime
    }
}
