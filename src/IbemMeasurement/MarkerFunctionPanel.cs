/*
 * Specializes the shared marker-function softpanel for this measurement. It supplies the data
 * dictionary names and help IDs the base class works with, plus the enum value for each band
 * function. When its ActiveContext handler runs, it reads the selected marker's function and
 * enables the band-adjust key only for band power, band density or marker noise. It then
 * highlights exactly one matching function key.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	/// <summary>
	/// The Marker Function softpanel
	/// </summary>
	public class MarkerFunctionPanel : MarkerFunctionPanelInfo
	{
		#region Constructors
		/// <summary>
		/// myArg is a static field, so it is already filled when this constructor hands it to the
		/// base constructor; the second overload passes the same array.
		/// </summary>
		public MarkerFunctionPanel(IDataDictionary data) : base(data, myArg) { 
            ActiveContext = new EventHandler(OnSelectedMarker_AfterValueChanged);
        }

        public MarkerFunctionPanel(IDataDictionary data, Object[] args) : base(data, myArg) {
            ActiveContext = new EventHandler(OnSelectedMarker_AfterValueChanged);
        }
		#endregion

		#region Protected Methods
		protected override void CreateMarkerStrings()
		{
			// Keys are the base class's generic names and values are this measurement's parameter
			// names, with SelectedMarker mapped to itself.
			m_MarkerStrings = new Dictionary<string,string>();
			m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
			m_MarkerStrings.Add("MarkerFunction", IbemNames.MarkerFunctionType);
			m_MarkerStrings.Add("MarkerWidth", IbemNames.MarkerBandSpan);
			m_MarkerStrings.Add("BandLeft", IbemNames.MarkerBandLeft);
			m_MarkerStrings.Add("BandRight", IbemNames.MarkerBandRight);
		}

		protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
		{
			// SelectedMarker is 1-based, so marker 1 reads element 0 of the per-marker function
			// array, and that element is bound to the selection keys.
			IEnumParameter param = m_markerFunction[m_selectedMarker.Value - 1];
			_selections.BindParameter = param;
			EdbwMarkerFunction func = (EdbwMarkerFunction)param.Value;
			if ((func == EdbwMarkerFunction.BandPower) || (func == EdbwMarkerFunction.BandDensity) || (func == EdbwMarkerFunction.MarkerNoise))
			{
				_bandAdjustBtn.Enabled = true;
			}
			else
			{
				_bandAdjustBtn.Enabled = false;
			}
			// manually select the correct function key

			// default to null state
			_functionOffBtn.KeyState = SoftKeyStates.Normal;
			_markerNoise.KeyState = SoftKeyStates.Normal;
			_bandPowerBtn.KeyState = SoftKeyStates.Normal;
			_bandDensityBtn.KeyState = SoftKeyStates.Normal;

			// select
			switch (func)
			{
                // The default branch also covers FunctionOff, so any value other than the three
                // band functions highlights the Off key; all four keys were reset above, so
                // exactly one ends up selected.
                default:
					_functionOffBtn.KeyState = SoftKeyStates.Selected;
					break;
                case EdbwMarkerFunction.MarkerNoise:
					_markerNoise.KeyState = SoftKeyStates.Selected;
					break;
                case EdbwMarkerFunction.BandPower:
					_bandPowerBtn.KeyState = SoftKeyStates.Selected;
					break;
                case EdbwMarkerFunction.BandDensity:
					_bandDensityBtn.KeyState = SoftKeyStates.Selected;
					break;
			}
		}
		#endregion

		#region Protected Methods
        protected override object GetBandDensity()
        {
			// Each Get override returns an enum member cast to int and boxed as object.
			return (int)EdbwMarkerFunction.BandDensity;
        }

        protected override object GetBandPower()
        {
			return (int)EdbwMarkerFunction.BandPower;
        }

        protected override object GetMarkerNoise()
        {
			return (int)EdbwMarkerFunction.MarkerNoise;
        }

        protected override object GetBandFunctionOff()
        {
			return (int)EdbwMarkerFunction.FunctionOff;
        }
		#endregion

		// associate the help ID's
		private static int[] MarkerFunction_HelpID = {
													42631,
													42633,
													42633,
													42633,
													42633,
												};

		private static int[] SelectMarkerPanel_HelpID = {
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
													42632,
												};
		
		private static int[] BandAdjust_HelpID = {
													42634,
													42635,
													42636,
													42637,
												};
		
		/// <summary>
		/// Static initializers run in textual order, so this array must stay declared after the
		/// three help-ID arrays (five, thirteen and four entries); declared before them, it would
		/// capture null references.
		/// </summary>
		private static Object[] myArg = { MarkerFunction_HelpID, SelectMarkerPanel_HelpID, BandAdjust_HelpID };
	}
}
