/*
 * Defines the Marker To panel. Its constructor only sets the panel's name, its resource title and
 * help context 46023, and it adds no keys of its own.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// Marker To softkey panel.
	/// </summary>
    internal class MakerToPanelInfo : SoftPanelInfo
    {
        #region Constructor
        public MakerToPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }
        #endregion

        #region Initialize Panel
        private void InitializePanel()
        {
            // Setup the Marker To panel
            Name = "MakerToPanelInfo";
            Title = SoftpanelResources.MarkerTo;
            HelpContext = 46023;
		}
        #endregion
	}
}
