/*
 * Defines a marker-function soft panel whose constructor only sets its name, title and help
 * context, and adds no keys.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure
{
  public class MarkerFunctionPanelInfo : SoftPanelInfo
  {
    #region Construction

    public MarkerFunctionPanelInfo(IDataDictionary dd)
      : base(dd)
    {
      // Set soft panel name
      this.Name = "MarkerFunctionPanel";

      // Set soft panel title
      Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunction;
      HelpContext = 27577;
    }

    #endregion
  }
}
