namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Type of bar indicator.
    /// </summary>
    public enum BarIndicatorTypeEnum
    {
        /// <summary>
        /// Off
        /// </summary>
        Off = 0,

        /// <summary>
        /// Maximum
        /// </summary>
        Max = 1,

        /// <summary>
        /// Minimum
        /// </summary>
        Min = 2,
    }
}
