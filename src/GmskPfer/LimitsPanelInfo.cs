/*
 * Builds the Limits soft panel: a two-state key that turns the limit test on or off, plus three
 * numeric keys for the RMS phase error, peak phase error and frequency error limits. The numeric
 * keys start out bound to the BTS limit parameters. SwitchLimitParameters later rebinds them from
 * the current "Radio Device" and "BTSType" values. This happens when the panel is activated and
 * whenever either of those parameters changes. ConnectEvents and DisconnectEvents attach and
 * detach the change handler, which hands the rebinding to ControlsHelper.SafeBeginInvoke with
 * ParentControl as the target.
 */
using System;
using System.Resources;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Dsp;

//
// LimitsPanelInfo.cs
//

namespace Agilent.SA.Measurements.GmskPfer
{
	/// <summary>
	/// This softpanel info class contains all the soft keys for the 
	/// Limits panel.
	/// </summary>
	public class LimitsPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Constructor for the LimitsPanelInfo class.
		/// </summary>
		/// <param name="data">DataDictionary object.</param>
		public LimitsPanelInfo(IDataDictionary data)
			: base(data)
		{
			// The keys are built before Name and Title are set, and they read from the
			// _dataDictionary the base constructor received.
			InitializeLimitsPanel();

			Name = "LimitsPanelInfo";
			Title = "Limits";
			// OnActivated rebinds the limit keys from the current Radio Device and BTSType values,
			// so the initial BTS bindings made below are replaced on activation.
			ActiveContext = new EventHandler(OnActivated);
		}

		#region ISoftKeyInfoProvider Members

		/// <summary>
		/// The Limits panel softkeys.
		/// </summary>
		private void InitializeLimitsPanel()
		{
			// Limit test on/off button
			m_limitTestButton = SoftKeyInfoFactory.CreateInstance(m_limitTestButton);
			m_limitTestButton.LabelText1 = "Limit Test";
			m_limitTestButton.ButtonStyle = RotaryStyle.TwoState;
			m_limitTestButton.Enabled = true;
			m_limitTestButton.KeyState = SoftKeyStates.Normal;
			m_limitTestButton.Name = "m_limitTestButton";
			m_limitTestButton.UserEnabled = false;
			m_limitTestButton.Visible = true;
			// The labels map to boolean values, with "On" selecting true and "Off" selecting false
			// on the bound "Limit Test" parameter.
			m_limitTestButton.AddElement("On", true);
			m_limitTestButton.AddElement("Off", false);
			// The as cast yields null if the "Limit Test" entry is not a boolean parameter.
			m_limitTestButton.SelectedBooleanParameter = _dataDictionary["Limit Test"] as IBooleanParameter;
			m_limitTestButton.HelpContext = 14527;

			// RMS Phase error button
			m_rmsPhaseErrButton = SoftKeyInfoFactory.CreateInstance(m_rmsPhaseErrButton);
			m_rmsPhaseErrButton.LabelText1 = "RMS Phase";
			m_rmsPhaseErrButton.LabelText2 = "Error";
			m_rmsPhaseErrButton.ButtonStyle = ActiveFunctionStyle.TwoLines;
			m_rmsPhaseErrButton.Enabled = true;
			m_rmsPhaseErrButton.KeyState = SoftKeyStates.Normal;
			m_rmsPhaseErrButton.Name = "m_rmsPhaseErrButton";
			m_rmsPhaseErrButton.UserEnabled = false;
			m_rmsPhaseErrButton.Visible = true;
			// This BTS binding is only the starting one; SwitchLimitParameters swaps in the MS
			// limit when the radio device is MS.
			m_rmsPhaseErrButton.SelectedDataParameter = _dataDictionary["RMS Phase Error Limit for BTS"] as INumericParameter;
			m_rmsPhaseErrButton.HelpContext = 14528;

			// Peak Phase error button
			m_peakPhaseErrButton = SoftKeyInfoFactory.CreateInstance(m_peakPhaseErrButton);
			m_peakPhaseErrButton.LabelText1 = "Peak Phase";
			m_peakPhaseErrButton.LabelText2 = "Error";
			m_peakPhaseErrButton.ButtonStyle = ActiveFunctionStyle.TwoLines;
			m_peakPhaseErrButton.Enabled = true;
			m_peakPhaseErrButton.KeyState = SoftKeyStates.Normal;
			m_peakPhaseErrButton.Name = "m_peakPhaseErrButton";
			m_peakPhaseErrButton.UserEnabled = false;
			m_peakPhaseErrButton.Visible = true;
			m_peakPhaseErrButton.SelectedDataParameter = _dataDictionary["Peak Phase Error Limit for BTS"] as INumericParameter;
			m_peakPhaseErrButton.HelpContext = 14530;

			// Frequency error button
			m_freqErrButton = SoftKeyInfoFactory.CreateInstance(m_freqErrButton);
			m_freqErrButton.LabelText1 = "Freq Error";
			m_freqErrButton.ButtonStyle = ActiveFunctionStyle.SingleLine;
			m_freqErrButton.Enabled = true;
			m_freqErrButton.KeyState = SoftKeyStates.Normal;
			m_freqErrButton.Name = "m_freqErrButton";
			m_freqErrButton.UserEnabled = false;
			m_freqErrButton.Visible = true;
			// For frequency error, SwitchLimitParameters also uses the BTS type to choose among
			// the pBTS, BTS and mBTS limits.
			m_freqErrButton.SelectedDataParameter = _dataDictionary["Frequency Error Limit for BTS"] as INumericParameter;
			m_freqErrButton.HelpContext = 14532;
			

			// The order of the Add calls is the order the keys appear on the panel.
			Add(m_limitTestButton);  
			Add(m_rmsPhaseErrButton);
			Add(m_peakPhaseErrButton);
			Add(m_freqErrButton);

			// Help context: GSM BTS - Meas Setup - Limits
			HelpContext = 14512;
		}

		/// <summary>
		/// Softkey event handlers
		/// </summary>
		private void OnActivated(object sender, EventArgs ea)
		{
			SwitchLimitParameters();
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			
			// Both parameters share one handler because together they decide which limit
			// parameters the keys show.
			IEnumParameter<RadioDevice> radioSelect = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
			if (radioSelect != null)
			{
				radioSelect.AfterValueChanged += new EventHandler(OnRadioDeviceValueChanged);
			}

			IEnumParameter bTSType = _dataDictionary["BTSType"] as IEnumParameter;
			if (bTSType != null)
			{
				bTSType.AfterValueChanged += new EventHandler(OnRadioDeviceValueChanged);
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			IEnumParameter<RadioDevice> radioSelect = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
			if (radioSelect != null)
			{
				// A new delegate with the same target and method compares equal, so this detaches
				// the handler added in ConnectEvents.
				radioSelect.AfterValueChanged -= new EventHandler(OnRadioDeviceValueChanged);
			}

			IEnumParameter bTSType = _dataDictionary["BTSType"] as IEnumParameter;
			if (bTSType != null)
			{
				bTSType.AfterValueChanged -= new EventHandler(OnRadioDeviceValueChanged);
			}
		}

		/// <summary>
		/// The rebinding is handed to ControlsHelper.SafeBeginInvoke with ParentControl as the
		/// control rather than run directly inside the change event.
		/// </summary>
		void OnRadioDeviceValueChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.MethodInvoker eDel = delegate
			{
				this.SwitchLimitParameters();
			};
			ControlsHelper.SafeBeginInvoke((System.Windows.Forms.Control)ParentControl, eDel);
		}

		/// <summary>
		/// If the radio device is MS, all three keys bind to the MS limits and BTSType is ignored.
		/// If it is BTS, the RMS and peak keys bind to the BTS limits, and the frequency key binds
		/// to the pBTS, BTS or mBTS limit according to BTSType. For any other radio device value,
		/// the current bindings are left unchanged.
		/// </summary>
		private void SwitchLimitParameters()
		{
			IEnumParameter<RadioDevice> radioSelect = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			IEnumParameter bTSType = _dataDictionary.SafeGet<IEnumParameter>("BTSType");

			if ( radioSelect.Value == RadioDevice.Ms )
			{
				m_rmsPhaseErrButton.SelectedDataParameter = _dataDictionary["RMS Phase Error Limit for MS"] as INumericParameter;
				m_peakPhaseErrButton.SelectedDataParameter =_dataDictionary["Peak Phase Error Limit for MS"] as INumericParameter;
				m_freqErrButton.SelectedDataParameter = _dataDictionary["Frequency Error Limit for MS"] as INumericParameter;
			}
			else if ( radioSelect.Value == RadioDevice.Bts )
			{
				m_rmsPhaseErrButton.SelectedDataParameter = _dataDictionary["RMS Phase Error Limit for BTS"] as INumericParameter;
				m_peakPhaseErrButton.SelectedDataParameter = _dataDictionary["Peak Phase Error Limit for BTS"] as INumericParameter;
				// The untyped enum value is cast to GsmBtsType; any value other than PBts or Bts
				// falls to the mBTS branch.
				if ( (GsmBtsType)bTSType.Value == GsmBtsType.PBts )
				{
					m_freqErrButton.SelectedDataParameter = _dataDictionary["Frequency Error Limit for pBTS"] as INumericParameter;
				}
				else if ( (GsmBtsType)bTSType.Value == GsmBtsType.Bts )
				{
					m_freqErrButton.SelectedDataParameter = _dataDictionary["Frequency Error Limit for BTS"] as INumericParameter;
				}
				else // mBTS
				{
					m_freqErrButton.SelectedDataParameter = _dataDictionary["Frequency Error Limit for mBTS"] as INumericParameter;
				}
			}
		}

		#endregion

		private delegate void eventDelegate();

		/// <summary>
		/// The keys are kept as fields because SwitchLimitParameters rebinds them after
		/// construction.
		/// </summary>
		protected IRotarySoftKeyInfo m_limitTestButton;
		protected IActiveFunctionSoftKeyInfo m_rmsPhaseErrButton;
		protected IActiveFunctionSoftKeyInfo m_peakPhaseErrButton;
		protected IActiveFunctionSoftKeyInfo m_freqErrButton;
	}
}
