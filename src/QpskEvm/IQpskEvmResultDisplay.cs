namespace Agilent.SA.Measurements.QpskEvm
{
    /// <summary>
    /// Interface to reference a result display for QPSK EVM measurement.
    /// To be used for the back plane design to pass EVM MAX/AVG results to diagrams and views.
    /// </summary>
    public interface IQpskEvmResultDisplay
    {
        /// <summary>
        /// Gets or sets the maximum Rms EVM result
        /// </summary>
        double RmsEvmMax { get; set; }

        /// <summary>
        /// Gets or sets the average Rms EVM result
        /// </summary>
        double RmsEvmAvg { get; set; }

        /// <summary>
        /// Gets or sets the maximum Peak EVM result
        /// </summary>
        double PeakEvmMax { get; set; }

        /// <summary>
        /// Gets or sets the average Peak EVM result
        /// </summary>
        double PeakEvmAvg { get; set; }

        /// <summary>
        /// Gets or sets the maximum Magnitude Error result
        /// </summary>
        double MagErrorMax { get; set; }

        /// <summary>
        /// Gets or sets the average Magnitude Error result
        /// </summary>
        double MagErrorAvg { get; set; }

        /// <summary>
        /// Gets or sets the maximum Phase Error result
        /// </summary>
        double PhaseErrorMax { get; set; }

        /// <summary>
        /// Gets or sets the average Phase Error result
        /// </summary>
        double PhaseErrorAvg { get; set; }

        /// <summary>
        /// Gets or sets the maximum Frequency Error result
        /// </summary>
        double FreqErrorMax { get; set; }

        /// <summary>
        /// Gets or sets the averaged Frequency Error result
        /// </summary>
        double FreqErrorAvg { get; set; }

        /// <summary>
        /// Gets or sets the IQ offset
        /// </summary>
        double IqOffset { get; set; }

        /// <summary>
        /// Gets or sets a value indication whether or not to show annotations
        /// on the trace
        /// </summary>
        bool AnnotationOn { get; set; }

        /// <summary>
        /// Refresh the display of the result of the measurement.
        /// </summary>
        void Refresh();
    }
}
