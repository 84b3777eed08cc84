/*
 * Defines the bandwidth soft-key menu only by name, title resource and help context. The
 * constructor adds no keys here.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.ConformanceLimits;
using Agilent.SA.AppResource;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class BWPanelInfo : SoftPanelInfo
    {

        public BWPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "BWPanel";
            Title = SoftpanelResources.BW;
            HelpContext = 47005;
        }
    }
}
