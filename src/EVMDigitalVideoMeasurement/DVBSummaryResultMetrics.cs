using Agilent.SA.Application;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// The numeric results summary of the DVB-T/H EVM screen: the measurement's RMS and peak errors (MER, EVM, SNR,
    /// phase jitter, quadrature error, amplitude imbalance, carrier suppression), as the I/Q error view's metrics show them.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DVBSummaryResultMetrics : PeakMetrics
    {
        public DVBSummaryResultMetrics(IMeasurement parent, EVMDigitalVideoViewContainer display) : base(parent, display)
        {
        }
    }
}
