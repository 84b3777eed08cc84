/*
 * Builds the Code Span soft panel with a Start Code Number key and a Stop Code Number key, each
 * bound to an integer parameter from the data dictionary. It enables or disables the two keys
 * together as the radio device and the base code length change. Two change handlers, registered on
 * those parameters, write the same pair of Enabled flags, so whichever runs last decides the final
 * state. Update runs both handlers in a fixed order to bring the keys back in line with the
 * current parameter values.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.SpectrumGraphControls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.CodeDomainCdma2k.Resources;
using Agilent.SA.Measurements.Vsa;
using Agilent.SA.MarkerSupport;
using Keysight.SA.Data;
using Agilent.SA.TraceMath.Core;
using Agilent.SA.TraceMath.Core.OutputFunctions;
using Agilent.SA.TraceMath.Core.Settings;
using Agilent.SA.TraceMath.UI;
using Agilent.SA.Measurements.Captures;
using Agilent.SA.Types;
using System;
using Agilent.SA.Graph.DataVisualization;
using Agilent.SA.Tools;
using Agilent.SA.Vsa.Types;
using Agilent.SA.TraceMath.Core.DataFlow;
using Agilent.SA.TraceMath.UI.Parameters;
using Agilent.SA.Dsp.Signal;
using Agilent.SA.Measurements.SpecAnUi;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	//class to set up the softpanel and the softkeys for Code Span parameters
	internal class CodeSpanPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// AddKeys creates both keys, and the handlers below always switch them on or off together.
		/// </summary>
		private IActiveFunctionSoftKeyInfo m_keyStartCodeNumber;
		private IActiveFunctionSoftKeyInfo m_keyStopCodeNumber;
		/// <summary>
		/// Either lookup may return null, and the constructor registers a handler only for a
		/// parameter it actually found.
		/// </summary>
		private IIntParameter _baseCodeLength;		
        private IEnumParameter<RadioDevice> _radioDevice;

		public CodeSpanPanelInfo(IDataDictionary data)
			: base(data)
		{
			_baseCodeLength = data.SafeGet<IIntParameter>(DisplayNameStrings.BaseCodeLength);
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// The keys are built before the handlers are registered because both handlers write to
			// the key fields.
			AddKeys();
			if (_baseCodeLength != null)
			{
				AddEventInfo(_baseCodeLength, new EventHandler(OnBaseCodeLengthChanged), "AfterValueChanged", true);
			}
            if (_radioDevice != null)
            {
                AddEventInfo(_radioDevice, new EventHandler(OnRadioDeviceChanged), "AfterValueChanged", true);
            }
		}
        internal void Update()
        {
            // The radio-device handler runs second, so its rule decides. For a base device with
            // code length 32, the first call enables the keys because 32 is not 64, and the second
            // call disables them because 32 is not 128.
            OnBaseCodeLengthChanged(this, EventArgs.Empty);
            OnRadioDeviceChanged(this, EventArgs.Empty);
        }
        void OnBaseCodeLengthChanged(object sender, EventArgs e)
        {
            // Only a base device is handled here; for any other device this handler leaves the
            // keys as they are.
            if (IsBase())
            {
                int bCodeLength = _baseCodeLength.Value;
                // At length 64 both keys are disabled, and every other length enables them.
                if (bCodeLength == 64)
			    {
				    m_keyStartCodeNumber.Enabled = false;
				    m_keyStopCodeNumber.Enabled = false;
			    }
			    else
			    {	
				    m_keyStartCodeNumber.Enabled = true;
				    m_keyStopCodeNumber.Enabled = true;	
			    }
            }            
		}

        void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            // A non-base device always disables both keys, while a base device enables them only
            // at code length 128.
            if (_radioDevice.Value == RadioDevice.Base) 
            {
                if (_baseCodeLength.Value == 128)
                {
                    m_keyStartCodeNumber.Enabled = true;
                    m_keyStopCodeNumber.Enabled = true;
                }
                else
                {
                    m_keyStartCodeNumber.Enabled = false;
                    m_keyStopCodeNumber.Enabled = false;
                }
            }
            else
            {
                m_keyStartCodeNumber.Enabled = false;
                m_keyStopCodeNumber.Enabled = false;
            }
        }

		private void AddKeys()
		{
			// first, setup the photo panel captions
			Title = "Code Span";
			Name = "_codeSpan";
			HelpContext = 26151;
			
			// The field, still unassigned here, is handed to the factory, and the created key is
			// stored back into it.
			m_keyStartCodeNumber = SoftKeyInfoFactory.CreateInstance(m_keyStartCodeNumber);
			m_keyStartCodeNumber.Name = "m_keyStartCodeNumber";
			m_keyStartCodeNumber.ButtonStyle = ActiveFunctionStyle.AmplitudeValueUnits;
			m_keyStartCodeNumber.LabelText1 = "Start Code";
			m_keyStartCodeNumber.LabelText2 = "Number";
			m_keyStartCodeNumber.HelpContext = 26152;
			// The key starts disabled and stays that way until one of the handlers enables it;
			// UserEnabled is set separately from Enabled.
			m_keyStartCodeNumber.Enabled = false;
			m_keyStartCodeNumber.UserEnabled = true;
			Add(m_keyStartCodeNumber);

			m_keyStopCodeNumber = SoftKeyInfoFactory.CreateInstance(m_keyStopCodeNumber);
			m_keyStopCodeNumber.Name = "m_keyStopCodeNumber";
			m_keyStopCodeNumber.ButtonStyle = ActiveFunctionStyle.AmplitudeValueUnits;
			m_keyStopCodeNumber.LabelText1 = "Stop Code";
			m_keyStopCodeNumber.LabelText2 = "Number";
			m_keyStopCodeNumber.HelpContext = 26153;
			m_keyStopCodeNumber.Enabled = false;
			m_keyStopCodeNumber.UserEnabled = true;
			Add(m_keyStopCodeNumber);

			// Each key edits the parameter found under the Code Span name joined with its start or
			// stop suffix.
			m_keyStartCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
			m_keyStopCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
		}
        bool IsBase()
        {
            // True only when the radio device parameter equals Base; the handlers above read the
            // parameter without a null check.
            if (_radioDevice.Value == RadioDevice.Base) 
            {
                return true;
            }
            return false;
        }
    }
}
