using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// The metrics of the 1xEV-DO I/Q measured view: the slot shown and its mean power.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevIqMeasuredMetrics : RhoCdma1xevMetricsDisplay
    {
        public RhoCdma1xevIqMeasuredMetrics(IDataDictionary data) : base(data)
        {
        }

        public int TimeSlot { get; set; }

        public double MeanPower { get; set; }

    }
}
