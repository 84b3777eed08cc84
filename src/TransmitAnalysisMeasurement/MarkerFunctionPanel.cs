/*
 * Adapts the shared marker function panel for transmit analysis. It maps the base class's marker
 * string keys to Bluetooth parameter names and gives the base class the MarkerFunctionType value
 * for each function button. When the selected marker changes, it rebinds the selection to that
 * marker's function parameter and updates the band-adjust key and the check state of each function
 * key. Both constructors pass the static help-ID arrays to the base constructor through myArg.
 */
using System;
using Agilent.SA.Vsa.Application;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.BluetoothMeasurement;
using Agilent.SA.Application.Common;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    public class MarkerFunctionPanel : Agilent.SA.Measurements.MarkerFunctionPanelInfo
    {
        public MarkerFunctionPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, myArg)
        {
            ActiveContext = OnSelectedMarker_AfterValueChanged;
        }
        
        public MarkerFunctionPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data, myArg)
        {
            ActiveContext = OnSelectedMarker_AfterValueChanged;
        }
        protected override void CreateMarkerStrings()
        {
            // Keys are the names the base class asks for, and values are data dictionary names;
            // "SelectedMarker" maps to itself.
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
            m_MarkerStrings.Add("MarkerFunction", CBluetoothNames.MarkerFunctionType);
            m_MarkerStrings.Add("MarkerWidth", CBluetoothNames.MarkerBandSpan);
            m_MarkerStrings.Add("BandLeft", CBluetoothNames.MarkerBandLeft);
            m_MarkerStrings.Add("BandRight", CBluetoothNames.MarkerBandRight);
        }

        protected override void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
            // The selected-marker value counts from 1 while the array counts from 0, so marker 1
            // reads m_markerFunction[0].
            IEnumParameter current = m_markerFunction[m_selectedMarker.Value - 1];
            _selections.BindParameter = current;
            int markerFuncType = (int)current.Value;
            // Band adjust is enabled only for Normal, BandPower and BandDensity, so Off or any
            // unrecognized value disables it.
            if (markerFuncType == (int)MarkerFunctionType.Normal || markerFuncType 
                == (int)MarkerFunctionType.BandPower
                || markerFuncType == (int)MarkerFunctionType.BandDensity)
            {
                _bandAdjustBtn.Enabled = true;
            }
            else
            {
                _bandAdjustBtn.Enabled = false;
            }
            // All four keys are reset to Normal before one is checked, which leaves at most one
            // key showing as checked.
            _functionOffBtn.KeyState = SoftKeyStates.SoftKeyState_Normal;
            _markerNoise.KeyState = SoftKeyStates.SoftKeyState_Normal;
            _bandPowerBtn.KeyState = SoftKeyStates.SoftKeyState_Normal;
            _bandDensityBtn.KeyState = SoftKeyStates.SoftKeyState_Normal;
            switch (markerFuncType)
            {
                case ((int)MarkerFunctionType.Off):
                    _functionOffBtn.KeyState = SoftKeyStates.SoftKeyState_Checked_Enabled;
                    break;
                case ((int)MarkerFunctionType.Normal):
                    _markerNoise.KeyState = SoftKeyStates.SoftKeyState_Checked_Enabled;
                    break;
                case ((int)MarkerFunctionType.BandPower):
                    _bandPowerBtn.KeyState = SoftKeyStates.SoftKeyState_Checked_Enabled;
                    break;
                case ((int)MarkerFunctionType.BandDensity):
                    _bandDensityBtn.KeyState = SoftKeyStates.SoftKeyState_Checked_Enabled;
                    break;
                // Any unrecognized function value is shown the same way as Off.
                default:
                    _functionOffBtn.KeyState = SoftKeyStates.SoftKeyState_Checked_Enabled;
                    break;
            }
        }

        /// <summary>
        /// Each of these getters returns the enum value cast to int and boxed as object, which is
        /// the same int form the handler above compares against.
        /// </summary>
        protected override object GetBandDensity()
        {
            return (int)MarkerFunctionType.BandDensity;
        }

        protected override object GetBandPower()
        {
            return (int)MarkerFunctionType.BandPower;
        }

        protected override object GetMarkerNoise()
        {
            return (int)MarkerFunctionType.Normal;
        }

        protected override object GetBandFunctionOff()
        {
            return (int)MarkerFunctionType.Off;
        }

        /// <summary>
        /// The object passed to MarkerFunctionPanelInfo constructor to initialize the correct help context
        /// </summary>
        static int[] MarkerFunction_HelpID =
        {
            36396,
            36398,
            36398,
            36398,
            36398
        };

        /// <summary>
        /// There are 13 entries here and all of them hold the same help ID.
        /// </summary>
        static int[] SelectMarkerPanel_HelpID =
        {
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397,
            36397
        };

        static int[] BandAdjust_HelpID =
        {
            36399,
            36400,
            36401,
            36402
        };

        /// <summary>
        /// Static initializers run in the order they appear in the text, so the three arrays are
        /// already filled in when myArg is built from them. They also run before any constructor
        /// passes myArg to the base class.
        /// </summary>
        private static object[] myArg = { MarkerFunction_HelpID, SelectMarkerPanel_HelpID, BandAdjust_HelpID };
    }
}
