/*
 * Describes a soft panel that adds only a title from the resources and a fixed help context to its
 * base.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
  internal class MarkerToPanelInfo : SoftPanelInfo
  {
    public MarkerToPanelInfo(IDataDictionary data) : base(data)
    {
			Title = SoftpanelResources.MarkerTo;
			HelpContext = 18066;
		}
  }
}
