using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RhoCdma1xev;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// The metrics of the 1xEV-DO reverse link rho polar view: the slots averaged, rho, EVM, magnitude and phase error, frequency error, I/Q offset, pilot offset, active channels, the peak code domain error with its location, and the limit verdicts.
    /// </summary>
    [DesignerCategory("")]
    public class RLRhoCdma1xevPolarResultMetrics : RhoCdma1xevMetricsDisplay
    {
        public RLRhoCdma1xevPolarResultMetrics(IDataDictionary data) : base(data)
        {
        }

        public string AvgSlot { get; set; }

        public double Rho { get; set; }

        public double RmsEVM { get; set; }

        public double PeakEVM { get; set; }

        public double RmsMagError { get; set; }

        public double RmsPhaseError { get; set; }

        public double RmsFreqError { get; set; }

        public double RmsIqOffset { get; set; }

        public double PilotOffset { get; set; }

        public double NumActiveCh { get; set; }

        public double PeakCDE { get; set; }

    }
}
