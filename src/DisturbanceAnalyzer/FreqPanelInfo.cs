/*
 * Sets up the Frequency soft panel: this class assigns only the panel's name, localized title and
 * help context, adding no keys of its own.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class FreqPanelInfo : SoftPanelInfo
    {
        #region constructor

        public FreqPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            this.Name = "FreqPanelInfo";
            this.Title = SoftpanelResources.Frequency;
            this.HelpContext = 47007;
        }
        #endregion
    }
}
