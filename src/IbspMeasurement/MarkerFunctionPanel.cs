/*
 * Builds the marker-function soft panel for this measurement on top of MarkerFunctionPanelInfo. It
 * supplies three help-ID arrays, the data dictionary names for the marker settings, and the enum
 * values behind the function keys. When the selected marker changes, or the handler runs through
 * ActiveContext, the panel binds the selection keys to that marker's function parameter. It then
 * enables the band-adjust key only for band functions and marker noise, and highlights one
 * function key. The Get methods return the same integer enum values the handler reads back, so a
 * key's value and the highlight logic agree.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;


namespace Agilent.SA.Measurements.IbspMeasurement
{
    /////////////////////////////////////////////////
    /// MarkerFunctionPanel for IBSP BW measurements
    /////////////////////////////////////////////////
    public class MarkerFunctionPanel : Agilent.SA.Measurements.MarkerFunctionPanelInfo
    {
        //helpcontext ids for soft buttons
        private static int[] MarkerFunction_HelpID = new int[] { 42331, 42333, 42333, 42333, 42333 };
        private static int[] SelectMarkerPanel_HelpID = new int[] { 42332, 42332, 42332, 42332, 42332, 42332, 42332, 42332, 42332, 42332, 42332, 42332, 42332 };
        private static int[] BandAdjust_HelpID = new int[] { 42334, 42335, 42336, 42337 };
        /// <summary>
        /// The three arrays reach the base constructor in this fixed order as one object array.
        /// Both constructors pass myArg, so the args argument of the first constructor is not
        /// forwarded.
        /// </summary>
        private static object[] myArg = new object[] { MarkerFunction_HelpID, SelectMarkerPanel_HelpID, BandAdjust_HelpID };

        /// <summary>
        /// Constructor
        /// </summary>
        public MarkerFunctionPanel(IDataDictionary data, object[] args) : base(data, myArg)
        {
			//overloading this method, need it to activate
			ActiveContext = new System.EventHandler(this.OnSelectedMarker_AfterValueChanged);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MarkerFunctionPanel(IDataDictionary data) : base(data, myArg)
        {
			//overloading this method, need it to activate
			ActiveContext = new System.EventHandler(this.OnSelectedMarker_AfterValueChanged);
        }

        /// <summary>
        /// Create marker strings dictionary
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            //create the dictionary
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
            m_MarkerStrings.Add("MarkerFunction", IBSpuriousNames.MarkerFunctionType);
            m_MarkerStrings.Add("MarkerWidth", IBSpuriousNames.MarkerBandSpan);
            m_MarkerStrings.Add("BandLeft", IBSpuriousNames.MarkerBandLeft);
            m_MarkerStrings.Add("BandRight", IBSpuriousNames.MarkerBandRight);
            
        }

        //overriding the marker value changed to handle bandpower, band density enabled/disabled
        protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
			// SelectedMarker is one-based while the function array is zero-based, so marker 1
			// reads element 0 and marker 4 reads element 3.
			IEnumParameter markerFunc = m_markerFunction[m_selectedMarker.Value - 1];
			// Rebinding the selection keys here makes the function keys change the newly selected
			// marker's function rather than the previous one.
			_selections.BindParameter = markerFunc;

			int markerFuncValue = (int)markerFunc.Value;

			// Band Adjust is enabled only for band power, band density and marker noise; any other
			// value, including _Off, disables it.
			if ((MarkerFunctionType)markerFuncValue == MarkerFunctionType.Band_Power
				| (MarkerFunctionType)markerFuncValue == MarkerFunctionType.Band_Density
				| (MarkerFunctionType)markerFuncValue == MarkerFunctionType.Marker_Noise)
			{
				_bandAdjustBtn.Enabled = true;
			}
			else
			{
				_bandAdjustBtn.Enabled = false;                  
			}

			//make sure we clear all keyState when user makes a selection
			//selection keys are declared in the base class
			(_functionOffBtn as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
			(_markerNoise as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
			(_bandPowerBtn as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
			(_bandDensityBtn as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;


			switch ((MarkerFunctionType)markerFuncValue)
			{
				case MarkerFunctionType.Marker_Noise:
					(_markerNoise as ISoftKeyInfo).KeyState = SoftKeyStates.Select;
					break;
				case MarkerFunctionType.Band_Power:
					(_bandPowerBtn as ISoftKeyInfo).KeyState = SoftKeyStates.Select;
					break;
				case MarkerFunctionType.Band_Density:
					(_bandDensityBtn as ISoftKeyInfo).KeyState = SoftKeyStates.Select;
					break;
				// Any value not listed above, such as _Off, highlights the function-off key.
				default:
					(_functionOffBtn as ISoftKeyInfo).KeyState = SoftKeyStates.Select;
					break;
			}
        }

        //methods we need to handle
        protected override object GetBandDensity()
        {
            // Each getter returns the enum cast to int and boxed, which matches the int cast used
            // when reading markerFunc.Value in the handler.
            return (int)MarkerFunctionType.Band_Density;
        }

        protected override object GetBandPower()
        {
            return (int)MarkerFunctionType.Band_Power;
        }

        protected override object GetMarkerNoise()
        {
            return (int)MarkerFunctionType.Marker_Noise;
        }

        protected override object GetBandFunctionOff()
        {
            return (int)MarkerFunctionType._Off;
        }
    }
}
