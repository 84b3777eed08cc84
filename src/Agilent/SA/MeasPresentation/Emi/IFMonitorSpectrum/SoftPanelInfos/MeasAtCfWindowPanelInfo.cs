/*
 * Sets up the soft-panel info for the MeasAtCf window. It fixes the panel's name, takes its title
 * from the softpanel resources, and assigns help context IDs to the panel, to the inherited window
 * and to its four corner panes.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.UI;

namespace Agilent.SA.MeasPresentation.Emi.IFMonitorSpectrum.SoftPanelInfos
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    public class MeasAtCfWindowPanelInfo : MAMWindowPanelInfo
    {
        public MeasAtCfWindowPanelInfo(IDataDictionary data) : base(data)
        {
            Name = "MeasAtCfWindowPanelInfo";

            Title = SoftpanelResources.MeasAtCfWindowTitle;

            HelpContext = 47645;

            // The inherited window gets its own help context. All four corner panes share one
            // value, so help opened from any corner shows the same topic.
            _window.HelpContext = 47646;
            _upperLeft.HelpContext = 47647;
            _lowerLeft.HelpContext = 47647;
            _upperRight.HelpContext = 47647;
            _lowerRight.HelpContext = 47647;
        }
    }
}
