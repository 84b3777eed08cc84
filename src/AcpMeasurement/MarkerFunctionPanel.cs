/*
 * Adapts the shared marker-function soft panel to the ACP measurement. It supplies the panel's
 * help IDs, its parameter names and the enum value that each function key writes. Both
 * constructors pass the static myArg tables to the base, ignoring any args, and register
 * OnSelectedMarker_AfterValueChanged as the activation handler. That handler binds the selection
 * to the selected marker's function parameter, then refreshes which keys are enabled and
 * highlighted.
 */
using Keysight.SA.Data;
using Agilent.SA.DataInterface.DAO;
using Agilent.SA.Serialize;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Utils.PopupNumberEntry;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.AcpMeasurement;
using System;
using System.Windows.Forms;
using Agilent.SA.Graph;
using System.Collections.Generic;
using Agilent.SA.DataInterface;
using AcpNames = Agilent.SA.Measurements.AcpMeasurement.Constants.Names;
using UiSettings = Agilent.SA.Measurements.AcpMeasurement.Constants.UiSettings;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicenseServer;
using Keysight.Ccl.Api.UI.Scpi;
namespace Agilent.SA.Measurements.AcpMeasurement
{ 
	internal class MarkerFunctionPanel : MarkerFunctionPanelInfo
	{
		private static int[] MarkerFunction_HelpID = new int[] {42129, 42131, 42131, 42131, 42131};
		
		private static int[] SelectMarkerPanel_HelpID = new int[] {42130, 42131, 42131, 42131, 42131, 42131, 42131, 42131, 42131, 42131, 42131, 42131, 42131};
		
		private static int[] BandAdjust_HelpID = new int[] {42132, 42133, 42134, 42135};
		
		/// <summary>
		/// Passes the three help-ID tables to the base in this order: marker function, select
		/// marker, band adjust.
		/// </summary>
		private static object[] myArg = new object[] {MarkerFunction_HelpID, SelectMarkerPanel_HelpID, BandAdjust_HelpID};
		
		public MarkerFunctionPanel(IDataDictionary data, object[] args) : 
				base(data, myArg)
		{
			ActiveContext = new EventHandler(OnSelectedMarker_AfterValueChanged);
		}
		
		public MarkerFunctionPanel(IDataDictionary data) : 
				base(data, myArg)
		{
			ActiveContext = new EventHandler(OnSelectedMarker_AfterValueChanged);
		}

		protected override void CreateMarkerStrings()
		{
			// Maps the base's generic key names to this measurement's parameter names;
			// SelectedMarker maps to itself.
			m_MarkerStrings = new Dictionary<string,string>();
			m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
			m_MarkerStrings.Add("MarkerFunction", AcpNames.MarkerFunctionType);
			m_MarkerStrings.Add("MarkerWidth", AcpNames.MarkerBandSpan);
			m_MarkerStrings.Add("BandLeft", AcpNames.MarkerBandLeft);
			m_MarkerStrings.Add("BandRight", AcpNames.MarkerBandRight);
		}

		protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
		{
			// Markers are numbered from 1, so marker 1 reads element 0 of m_markerFunction. A
			// SelectedMarker of 0, or one past the array length, would index out of range.
			IEnumParameter thisMarkerFunctionType = m_markerFunction[m_selectedMarker.Value-1];
			_selections.BindParameter = thisMarkerFunctionType;
			MarkerFunctionType markerFunction = (MarkerFunctionType)thisMarkerFunctionType.Value;
			// Example: with marker 2 set to BandPower, band adjust is enabled and the band power
			// key ends up Selected. Switching it to Off disables band adjust and selects the off
			// key. All four keys are first reset to Normal, so only one is Selected after the
			// switch.
			if (
				(markerFunction == MarkerFunctionType.MarkerFctNoise)
				||
				(markerFunction == MarkerFunctionType.MarkerFctBandPower)
				||
				(markerFunction == MarkerFunctionType.MarkerFctBandDensity)
				)
				((ISoftKeyInfo)_bandAdjustBtn).Enabled = true;
			else
				((ISoftKeyInfo)_bandAdjustBtn).Enabled = false;

			//clear softkey selection state
			((ISoftKeyInfo ) _functionOffBtn).KeyState = SoftKeyStates.Normal;
			((ISoftKeyInfo ) _markerNoise).KeyState = SoftKeyStates.Normal;
			((ISoftKeyInfo ) _bandPowerBtn).KeyState = SoftKeyStates.Normal;
			((ISoftKeyInfo ) _bandDensityBtn).KeyState = SoftKeyStates.Normal;

			//set softkey selection state
			switch (markerFunction)
			{
				case MarkerFunctionType.MarkerFctOff :
					((ISoftKeyInfo ) _functionOffBtn).KeyState = SoftKeyStates.Selected;
					break;
				case MarkerFunctionType.MarkerFctNoise :
					((ISoftKeyInfo ) _markerNoise).KeyState = SoftKeyStates.Selected;
					break;
				case MarkerFunctionType.MarkerFctBandPower :
					((ISoftKeyInfo ) _bandPowerBtn).KeyState = SoftKeyStates.Selected;
					break;
				case MarkerFunctionType.MarkerFctBandDensity :
					((ISoftKeyInfo ) _bandDensityBtn).KeyState = SoftKeyStates.Selected;
					break;
				// A function value outside the four handled cases falls back to highlighting the
				// off key.
				default :
					((ISoftKeyInfo ) _functionOffBtn).KeyState = SoftKeyStates.Selected;
					break;
			}
		}

		/// <summary>
		/// These overrides give the base the value that each function key writes, as the int of its
		/// MarkerFunctionType boxed in an object.
		/// </summary>
		protected override object GetBandDensity()
		{
			return (int)MarkerFunctionType.MarkerFctBandDensity;
		}

		protected override object GetBandPower()
		{
			return (int) MarkerFunctionType.MarkerFctBandPower;
		}

		protected override object GetMarkerNoise()
		{
			return (int) MarkerFunctionType.MarkerFctNoise;
		}

		protected override object GetBandFunctionOff()
		{
			return (int) MarkerFunctionType.MarkerFctOff;
		}
	}
}
