/*
 * Defines the ADemod marker function soft panel, which sets only its name, title and help context
 * and adds no soft keys.
 */
namespace Agilent.SA.Measurements.ADemod
{
    internal class MarkerFunctionPanel : Agilent.SA.Application.SoftPanelInfo
    {
        public MarkerFunctionPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "MarkerFunctionPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunctionTitle;
            this.HelpContext = 27163;
        }
    }
}
