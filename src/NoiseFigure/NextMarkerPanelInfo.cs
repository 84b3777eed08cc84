/*
 * Defines a soft panel named "MarkerToPanel" and titled from the MarkerTo resource. Its
 * constructor sets only name, title and help context and adds no keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using ApplicationCopyright;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class NextMarkerPanelInfo : SoftPanelInfo
    {
        public NextMarkerPanelInfo(IDataDictionary dd) :
            base(dd)
        {
            this.Name = "MarkerToPanel";
            this.Title = SoftpanelResources.MarkerTo;
            this.HelpContext = 27578;
        }
    }
}
