/*
 * Swaps the marker panel's Properties key so that it branches to the RL Rho 1xEV marker properties
 * panel rather than the generic one. The help IDs, trace panel info and marker string map that the
 * base class holds are passed on as activation arguments.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utility;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class RLRho1xevMarkerPanelInfo : MarkerPanelInfo
	{
		public RLRho1xevMarkerPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
		}

		protected override void CreateProperties()
		{
			// The order of these arguments is the order in which the properties panel's
			// constructor chain receives them.
			object[] objArray = new object[] { this._propertiesPanelHelpIDs, this._selectMarkerPanelHelpIDs, this._relativeToPanelHelpIDs, this._selectTracePanelInfo, this._markerTraceKeyHelpID, this.m_MarkerStrings };
			this._properties = SoftKeyInfoFactory.CreateInstance(this._properties);
			this._properties.BranchContext = new SoftPanelActivationInfo(typeof(RLRho1xevMarkerPropertiesPanelInfo), objArray);
			this._properties.SetMultilineLabels(SoftpanelResources.Properties);
			this._properties.Name = SoftpanelResources.Properties;
			// The Properties key takes the first entry of the properties help ID array.
			this._properties.HelpContext = this._propertiesPanelHelpIDs[0];
		}
	}
}
