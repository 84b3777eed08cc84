/*
 * Trace selection panel for the selected marker: each of the three trace buttons carries a
 * MarkerTraceEnum value, and the button group is bound to the selected marker's entry in the
 * MarkerTraceEnum array. Connecting subscribes to changes of the selected marker and of the
 * measurement method, and disconnecting removes the same subscriptions. The method handler turns
 * the whole panel off for two LTE downlink methods.
 */
namespace Agilent.SA.Measurements.Acpr
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
	using System;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Measurements;
	using Keysight.SA.Data;
	using Agilent.SA.MAC;

	internal class MarkerTracePanelInfo : SelectTracePanelInfoBase
	{
		#region constructor & initialization
		public MarkerTracePanelInfo(IDataDictionary dictionary)
			: base(dictionary)
		{
			// The button data values are what the bound enum parameter receives when a trace
			// button is pressed.
			Trace1.ButtonData = AcprMarkerParamStateFactory.MarkerTraceEnum.Trace1;
			Trace2.ButtonData = AcprMarkerParamStateFactory.MarkerTraceEnum.Trace2;
			Trace3.ButtonData = AcprMarkerParamStateFactory.MarkerTraceEnum.Trace3;            

			Title = SoftpanelResources.MarkerTraceTitle;
			HelpContext = 7068;
			Trace1.HelpContext = 7068;
			Trace2.HelpContext = 7068;
			Trace3.HelpContext = 7068;
		}

		#endregion

		#region private method
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			var selectedMarker = _dataDictionary.SafeGet("SelectedMarker") as IIntParameter;
			if (selectedMarker != null)
			{
				selectedMarker.AfterValueChanged += OnSelectedMarkerChanged;
			}

			var method = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if (method != null)
			{
				method.AfterValueChanged += OnMeasurementMethodChanged;
			}

			// Both handlers run once right after subscribing, so the binding and Enabled state
			// match the current values instead of waiting for the next change.
			OnSelectedMarkerChanged(this, null);
			OnMeasurementMethodChanged(this, null);
		}

		/// <summary>
		/// Looks up the same two parameters by name again and detaches the handlers attached in
		/// ConnectEvents.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			var selectedMarker = _dataDictionary.SafeGet("SelectedMarker") as IIntParameter;
			if (selectedMarker != null)
			{
				selectedMarker.AfterValueChanged -= OnSelectedMarkerChanged;
			}

			var method = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if (method != null)
			{
				method.AfterValueChanged -= OnMeasurementMethodChanged;
			}
		}

		private void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			var selectedMarker = _dataDictionary.SafeGet("SelectedMarker") as IIntParameter;
			if (selectedMarker != null)
			{
				var markerTraceEnums = _dataDictionary.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
				if (markerTraceEnums != null)
				{
					// Marker numbers start at 1 and array indexes at 0, so selected marker 3 binds
					// element 2.
					ButtonCollection.BindParameter = markerTraceEnums[selectedMarker.Value - 1];
				}
			}
		}

		/// <summary>
		/// If the method parameter can't be found, Enabled keeps its previous value.
		/// </summary>
		private void OnMeasurementMethodChanged(object sender, EventArgs e)
		{
			var method = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
			if (method != null)
			{
				// Disable the trace selection softkeys while acp measurement method is LTE For CC or NSA Downlink
				if ((AclrEnum.MeasurementMethod) method.Value == AclrEnum.MeasurementMethod.LteLteAdvancedDownlinkCc ||
				    (AclrEnum.MeasurementMethod) method.Value == AclrEnum.MeasurementMethod.LteLteAdvancedNsaDownlink)
				{
					Enabled = false;
				}
				else
				{
					Enabled = true;
				}
			}
		}
		#endregion
	}
}
