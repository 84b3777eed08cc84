using System.ComponentModel;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// The code domain metrics window of the uplink code domain power view: the same metrics as
    /// the downlink's, taken from the measurement's code domain power trace and active channels.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetricsUplink : CdpMetricsDownlink
    {
        /// <summary>The metrics display.</summary>
        public CdpMetricsTable MetricsUplink
        {
            get { return CdpMetrics; }
        }
    }
}
