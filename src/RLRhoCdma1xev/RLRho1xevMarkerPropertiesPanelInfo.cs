/*
 * Builds the marker properties panel for RL Rho 1xEV. Here the Marker Trace key is not bound to an
 * enum parameter; instead its readback text is written by hand from the selected marker's trace
 * value. OnSelectedMarkerChanged rebinds the relative-to key to the new marker's reference entry,
 * clears the trace binding and then refreshes the readback through OnActiveContext, which also
 * runs whenever the panel is activated.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using System;
using System.Reflection;
using System.Resources;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class RLRho1xevMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
	{
		private ResourceManager _res;

		public RLRho1xevMarkerPropertiesPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			this._res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			// The binding is cleared again after the base constructor has run, so the readback
			// written by OnActiveContext is not replaced by an enum-driven one.
			this._markerTrace.SelectedEnumParameter = null;
			base.ActiveContext = new EventHandler((object sender, EventArgs e) => this.OnActiveContext(sender, e));
		}

		protected override void AddMarkerTraceKey()
		{
			this._markerTrace = SoftKeyInfoFactory.CreateInstance(this._markerTrace);
			// The key opens the marker trace panel that was handed in through the activation
			// arguments.
			this._markerTrace.BranchContext = new SoftPanelActivationInfo(this._markerTracePanelInfo);
			this._markerTrace.SetMultilineLabels(SoftpanelResources.MarkerTrace);
			this._markerTrace.Name = SoftpanelResources.MarkerTrace;
			this._markerTrace.HelpContext = this._markerTraceKeyHelpID;
			this._markerTrace.SelectedEnumParameter = null;
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			// m_MarkerStrings maps logical names to the actual data dictionary keys; the selected
			// marker number is 1-based, so marker 1 reads element 0.
			IIntParameter item = this._dataDictionary.SafeGet(this.m_MarkerStrings["SelectedMarker"]) as IIntParameter;
			IEnumParameterArray enumParameterArray = this._dataDictionary.SafeGet(this.m_MarkerStrings["MarkerTraceEnum"]) as IEnumParameterArray;
			// Each trace value is matched to its readback label. A value that matches none of the
			// five cases leaves the current readback unchanged.
			if ((MarkerTrace)enumParameterArray[item.Value - 1].Value == MarkerTrace.CodePower)
			{
				this._markerTrace.SetMultilineReadback(this._res.GetString("CodeDomainPower"));
				return;
			}
			if ((MarkerTrace)enumParameterArray[item.Value - 1].Value == MarkerTrace.CompositeEvm)
			{
				this._markerTrace.SetMultilineReadback(SoftpanelResources.EVM);
				return;
			}
			if ((MarkerTrace)enumParameterArray[item.Value - 1].Value == MarkerTrace.PhaseError)
			{
				this._markerTrace.SetMultilineReadback(SoftpanelResources.PhaseError);
				return;
			}
			if ((MarkerTrace)enumParameterArray[item.Value - 1].Value == MarkerTrace.MagError)
			{
				this._markerTrace.SetMultilineReadback(SoftpanelResources.MagError);
				return;
			}
			if ((MarkerTrace)enumParameterArray[item.Value - 1].Value == MarkerTrace.Polar)
			{
				this._markerTrace.SetMultilineReadback(this._res.GetString("IQMeasuredPolar"));
			}
		}

		protected override void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			IIntParameter item = this._dataDictionary.SafeGet(this.m_MarkerStrings["SelectedMarker"]) as IIntParameter;
			if (item != null)
			{
				// Converts the 1-based marker number to an array index; for example, marker 3
				// gives index 2.
				int value1 = item.Value - 1;
				IIntParameterArray safeGet = this._dataDictionary.SafeGet(this.m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
				if (safeGet != null)
				{
					// The relative-to key now edits the reference setting of the newly selected
					// marker.
					this._relativeTo.SelectedDataParameter = safeGet[value1];
				}
				if (this._markerTrace != null)
				{
					this._markerTrace.SelectedEnumParameter = null;
				}
				// Refreshes the trace readback for the new marker.
				this.OnActiveContext(sender, e);
			}
		}
	}
}
