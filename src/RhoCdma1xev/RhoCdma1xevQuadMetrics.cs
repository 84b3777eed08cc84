using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// The metrics of the 1xEV-DO rho quad view: the slot measured, its channel counts, MAC index and preamble length, rho, EVM, magnitude and phase error, and frequency error.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevQuadMetrics : RhoCdma1xevMetricsDisplay
    {
        public RhoCdma1xevQuadMetrics(IDataDictionary data) : base(data)
        {
        }

        public string MeasType { get; set; }

        public int TimeSlot { get; set; }

        public int PilotNum { get; set; }

        public int MACNum { get; set; }

        public int DataNum { get; set; }

        public int MACIndex { get; set; }

        public int PreambleLength { get; set; }

        public double Rho { get; set; }

        public double RmsEvm { get; set; }

        public double PeakEvm { get; set; }

        public double RmsMagError { get; set; }

        public double RmsPhaseError { get; set; }

        public double FreqError { get; set; }

    }
}
