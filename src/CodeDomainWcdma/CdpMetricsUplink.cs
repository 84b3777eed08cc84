using System.ComponentModel;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The metrics beside the uplink code domain power graph: the same channel counts and code
    /// powers as the downlink's, over the uplink's codes.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetricsUplink : CdpMetricsDownlink
    {
    }
}
