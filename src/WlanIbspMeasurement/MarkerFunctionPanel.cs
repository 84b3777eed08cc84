/*
 * Specialises the shared marker-function panel for the WLAN in-band spurious measurement. It hands
 * the base class three help-ID tables through the static myArg array and maps the base class's
 * generic marker keys to this measurement's parameter names. When the selected marker changes, it
 * rebinds the function selection to that marker's function parameter, then enables band adjust and
 * marks the matching function key. Function codes are 1 for marker noise, 2 for band power, 3 for
 * band density and 4 for off, as returned by the Get overrides.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	public class MarkerFunctionPanel : MarkerFunctionPanelInfo
	{
		/// <summary>
		/// The three help-ID tables are passed to the base constructor together in myArg, in the
		/// order function, select-marker, band-adjust.
		/// </summary>
		private static int[] MarkerFunction_HelpID = new int[5] { 59021, 59023, 59023, 59023, 59023 };

		private static int[] SelectMarkerPanel_HelpID = new int[13]
		{
			59022, 59022, 59022, 59022, 59022, 59022, 59022, 59022, 59022, 59022,
			59022, 59022, 59022
		};

		private static int[] BandAdjust_HelpID = new int[4] { 59024, 59025, 59026, 59027 };

		private static object[] myArg = new object[3] { MarkerFunction_HelpID, SelectMarkerPanel_HelpID, BandAdjust_HelpID };

		/// <summary>
		/// Both constructors pass myArg to the base class instead of the caller's arguments.
		/// </summary>
		public MarkerFunctionPanel(IDataDictionary data, object[] args)
			: base(data, MarkerFunctionPanel.myArg)
		{
			// Sets the marker-change handler as the panel's ActiveContext callback as well, so the
			// same refresh logic is used there.
			base.ActiveContext = OnSelectedMarker_AfterValueChanged;
		}

		public MarkerFunctionPanel(IDataDictionary data)
			: base(data, MarkerFunctionPanel.myArg)
		{
			base.ActiveContext = OnSelectedMarker_AfterValueChanged;
		}

		protected override void CreateMarkerStrings()
		{
			// Maps each generic key to this measurement's parameter name; SelectedMarker keeps its
			// own name.
			m_MarkerStrings = new Dictionary<string, string>();
			m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
			m_MarkerStrings.Add("MarkerFunction", IBSpuriousNames.MarkerFunctionType);
			m_MarkerStrings.Add("MarkerWidth", IBSpuriousNames.MarkerBandSpan);
			m_MarkerStrings.Add("BandLeft", IBSpuriousNames.MarkerBandLeft);
			m_MarkerStrings.Add("BandRight", IBSpuriousNames.MarkerBandRight);
		}

		protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
		{
			// Marker numbers are 1-based, so marker 1 reads index 0 of m_markerFunction.
			IEnumParameter enumParameter = m_markerFunction[((IParameter<int>)m_selectedMarker).Value - 1];
			_selections.BindParameter = (IParameter)enumParameter;
			int markerFunction = (int)((IDataObject)enumParameter).Value;
			// Band adjust is enabled only for codes 1 to 3. Any other code, including 4 for off,
			// disables it.
			switch (markerFunction)
			{
			case 1:
			case 2:
			case 3:
				((ISoftKeyInfo)_bandAdjustBtn).Enabled = true;
				break;
			default:
				((ISoftKeyInfo)_bandAdjustBtn).Enabled = false;
				break;
			}
			((ISoftKeyInfo)_functionOffBtn).KeyState = SoftKeyStates.NotSelect;
			((ISoftKeyInfo)_markerNoise).KeyState = SoftKeyStates.NotSelect;
			((ISoftKeyInfo)_bandPowerBtn).KeyState = SoftKeyStates.NotSelect;
			((ISoftKeyInfo)_bandDensityBtn).KeyState = SoftKeyStates.NotSelect;
			// All four keys were cleared just above, so exactly one ends selected here. Any code
			// outside 1 to 3 selects the Off key.
			switch (markerFunction)
			{
			case 1:
				((ISoftKeyInfo)_markerNoise).KeyState = SoftKeyStates.Select;
				break;
			case 2:
				((ISoftKeyInfo)_bandPowerBtn).KeyState = SoftKeyStates.Select;
				break;
			case 3:
				((ISoftKeyInfo)_bandDensityBtn).KeyState = SoftKeyStates.Select;
				break;
			default:
				((ISoftKeyInfo)_functionOffBtn).KeyState = SoftKeyStates.Select;
				break;
			}
		}

		/// <summary>
		/// These overrides return the function codes used for each key. They agree with the cases
		/// handled in OnSelectedMarker_AfterValueChanged.
		/// </summary>
		protected override object GetBandDensity()
		{
			return 3;
		}

		protected override object GetBandPower()
		{
			return 2;
		}

		protected override object GetMarkerNoise()
		{
			return 1;
		}

		protected override object GetBandFunctionOff()
		{
			return 4;
		}
	}
}
