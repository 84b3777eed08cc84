using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RhoCdma1xev;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// The metrics of the 1xEV-DO reverse link rho quad view: the slots averaged, rho, EVM, magnitude and phase error, frequency error, I/Q offset, pilot offset, active channels and the peak code domain error with its location, and the limit verdicts.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevQuadMetrics : RhoCdma1xevMetricsDisplay
    {
        public RhoCdma1xevQuadMetrics(IDataDictionary data) : base(data)
        {
        }

        public string AvgSlot { get; set; }

        public double Rho { get; set; }

        public double RmsEvm { get; set; }

        public double PeakEvm { get; set; }

        public double RmsMagError { get; set; }

        public double RmsPhaseError { get; set; }

        public double FreqError { get; set; }

        public double IQOffset { get; set; }

        public double PilotOffset { get; set; }

        public int ActiveChNum { get; set; }

        public double PeakCDE { get; set; }

    }
}
