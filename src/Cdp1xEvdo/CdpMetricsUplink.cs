using System.ComponentModel;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// The code domain metrics window of the 1xEV-DO reverse link code domain power views: the same
    /// metrics as the forward link's, taken from the measurement's code domain power trace and
    /// active channels.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetricsUplink : CdpMetricsDownlink
    {
        public CdpMetricsUplink(IDataDictionary data) : base(data)
        {
        }
    }
}
