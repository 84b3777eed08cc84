/*
 * Provides the ACP marker panel and its marker properties subpanel, both of which follow the ACP
 * measurement method. Each panel subscribes to the method parameter's AfterValueChanged event in
 * ConnectEvents, runs its handler once immediately so its enabled state matches the current
 * method, and unsubscribes in DisconnectEvents. Both panels are disabled for the ModCdma and
 * ModEdge methods and enabled for every other method. The marker panel's Properties key branches
 * to the properties panel.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using AppCommon = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.MAC;
using Agilent.SA.Utils;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.Acpr
{

	#region MarkerPanelBase

	internal class AcprMarkerPanelInfo : MarkerPanelInfo
	{
        public AcprMarkerPanelInfo(IDataDictionary dictionary, object[] args) : base(dictionary, args)
		{
            // The properties panel receives this array as its args and passes it unchanged to its
            // base constructor.
            object[] objArray = new object[]{PropertiesPanelHelpIDs, SelectMarkerPanelHelpIDs, RelativeToPanelHelpIDs, SelectTracePanel, m_MarkerStrings};
            this.PropertiesBtn.BranchContext = new SoftPanelActivationInfo(typeof(AcprMarkerPropertiesPanelInfo), objArray);
		}

		#region OverRideMethods

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if ( methodParam != null)
			{
				methodParam.AfterValueChanged += new EventHandler(OnMeasurementMethodChanged);
			}

			// Called with a null EventArgs so that the panel reflects the current method without
			// waiting for a change.
			OnMeasurementMethodChanged(this, null);			
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();			

			IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if ( methodParam != null)
			{
				// Removing a new delegate instance still detaches the original, because delegate
				// equality compares target and method.
				methodParam.AfterValueChanged -= new EventHandler(OnMeasurementMethodChanged);
			}

		}

		#endregion
		
		#region private methods
		private void OnMeasurementMethodChanged(object sender, EventArgs e)
		{
			IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if ( methodParam != null )
			{
				// Example: switching to ModEdge disables the panel, and switching back to Ncdma
				// re-enables it; if the parameter is missing, Enabled is left unchanged.
				switch ((AclrEnum.MeasurementMethod)methodParam.Value)
				{
					case MAC.AclrEnum.MeasurementMethod.Ncdma:
					case MAC.AclrEnum.MeasurementMethod.Nedge:
					case MAC.AclrEnum.MeasurementMethod.FastAcp:
						this.Enabled = true;
						break; 

					case MAC.AclrEnum.MeasurementMethod.ModCdma:
					case MAC.AclrEnum.MeasurementMethod.ModEdge:
						this.Enabled = false;
						break;

					default:
						this.Enabled = true;
						break;
				}
			}
		}
		#endregion
	}

	#endregion

	#region MarkerPanelInfo
	/// <summary>
	/// Applies the same method-driven enabling to the marker properties panel, with the same
	/// connect, disconnect and initial-call order as the marker panel.
	/// </summary>
	internal class AcprMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
	{
        public AcprMarkerPropertiesPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
		{
		}
		
		#region OverRideMethods

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if ( methodParam != null)
			{
				methodParam.AfterValueChanged += new EventHandler(OnMeasurementMethodChanged);
			}

			// The immediate call syncs the enabled state with the current method as soon as events
			// are connected.
			OnMeasurementMethodChanged(this, null);			
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();			

			IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if ( methodParam != null)
			{
				methodParam.AfterValueChanged -= new EventHandler(OnMeasurementMethodChanged);
			}

		}

		#endregion
		
		#region private methods
		private void OnMeasurementMethodChanged(object sender, EventArgs e)
		{
			IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if ( methodParam != null )
			{
				// The mapping matches AcprMarkerPanelInfo: ModCdma and ModEdge disable the panel,
				// and all other methods enable it.
				switch ((AclrEnum.MeasurementMethod)methodParam.Value)
				{
					case MAC.AclrEnum.MeasurementMethod.Ncdma:
					case MAC.AclrEnum.MeasurementMethod.Nedge:
					case MAC.AclrEnum.MeasurementMethod.FastAcp:
						this.Enabled = true;
						break; 

					case MAC.AclrEnum.MeasurementMethod.ModCdma:
					case MAC.AclrEnum.MeasurementMethod.ModEdge:
						this.Enabled = false;
						break;

					default:
						this.Enabled = true;
						break;
				}
			}
		}
		#endregion
    }
    #endregion 
}
