using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// The result metrics of one 1xEV-DO slot: the channel measured, its channel counts, rho, EVM, magnitude and phase error, frequency error, I/Q offset, pilot offset and the peak code domain error with its location.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevResultDisplay1 : RhoCdma1xevMetricsDisplay
    {
        public RhoCdma1xevResultDisplay1(IDataDictionary data) : base(data)
        {
        }

        public string MeasChType { get; set; }

        public int TimeSlot { get; set; }

        public double NumChPilot { get; set; }

        public double NumChMac { get; set; }

        public double NumChData { get; set; }

        public double Rho { get; set; }

        public double RmsEVM { get; set; }

        public double PeakEVM { get; set; }

        public double RmsMagError { get; set; }

        public double RmsPhaseError { get; set; }

        public double RmsFreqError { get; set; }

        public double RmsIqOffset { get; set; }

        public double PilotOffset { get; set; }


        /// <summary>The peak code domain error, with the unit of the measurement type.</summary>
        public TextDisplay PeakCDE { get; } = new TextDisplay("Peak CDE: ", "dB") { Visible = true, FormatType = "F2" };
    }
}
