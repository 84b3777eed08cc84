/*
 * Builds the Mod Accuracy Setup soft panel: an On/Off key for modulation accuracy, an Average
 * rotary key, branch keys that open other panels, integer entry keys and a Mirror Spectrum rotary
 * key. Both constructors create and configure every key in InitializeSoftPanelInfo and add them in
 * display order, with a page break after Meas Time so the last four keys sit on a later page. Only
 * the constructor that receives arguments stores the measurement and binds the Mod Accuracy key to
 * the ModAccuracyEnable parameter. The event hooks add nothing beyond the base class.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument;
using Agilent.SA.Application;
using Agilent.SA.Display;
using Agilent.SA.Dsp;
using Agilent.SA.EventLog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.DataLib;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
	public class ModAccuracyPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Holds the measurement passed as the first constructor argument. It is null when the
		/// panel is built from the data dictionary alone, and it is not read elsewhere in this
		/// class.
		/// </summary>
		private MeasurementBase _theMeas;
		/// <summary>
		/// This field is protected, unlike the other key fields, and is therefore visible to
		/// derived panels.
		/// </summary>
		protected IRotarySoftKeyInfo m_ModAccuracyButton;
	
		// Average
		private IRotarySoftKeyInfo m_averageButton;

		private IBranchSoftKeyInfo m_guardIntervalButton;
		private IBranchSoftKeyInfo m_testRangeButton;
		private IBranchSoftKeyInfo m_limitsButton;
		private IBranchSoftKeyInfo m_measTimeButton;
		private IBranchSoftKeyInfo m_subcarrierButton;
		private IActiveFunctionSoftKeyInfo m_subcarrierNoButton;
		private IRotarySoftKeyInfo m_mirrorButton;
		private IActiveFunctionSoftKeyInfo m_uplinkIndexButton;

		public ModAccuracyPanelInfo(IDataDictionary data) : base(data)
		{
			// This overload leaves the measurement unset and skips BindData, so the Mod Accuracy
			// key gets no boolean parameter.
			_theMeas = null;
			InitializeSoftPanelInfo(data);
		}

		public ModAccuracyPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// args[0] must be a MeasurementBase. Any other type makes this cast throw
			// InvalidCastException, and an empty array throws IndexOutOfRangeException.
			_theMeas = (MeasurementBase)args[0];
			InitializeSoftPanelInfo(data);

			BindData();
		}

		private void BindData()
		{
			// The as-cast yields null when the stored entry is not an IBooleanParameter, which
			// leaves the key unbound.
			m_ModAccuracyButton.SelectedBooleanParameter = _dataDictionary["ModAccuracyEnable"] as IBooleanParameter;
		}

		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			m_averageButton = SoftKeyInfoFactory.CreateInstance(m_averageButton);

			m_guardIntervalButton = SoftKeyInfoFactory.CreateInstance(m_guardIntervalButton);
			m_testRangeButton = SoftKeyInfoFactory.CreateInstance(m_testRangeButton);
			m_limitsButton = SoftKeyInfoFactory.CreateInstance(m_limitsButton);

			m_measTimeButton = SoftKeyInfoFactory.CreateInstance(m_measTimeButton);
			m_subcarrierButton = SoftKeyInfoFactory.CreateInstance(m_subcarrierButton);
			m_subcarrierNoButton = SoftKeyInfoFactory.CreateInstance(m_subcarrierNoButton);
			m_mirrorButton = SoftKeyInfoFactory.CreateInstance(m_mirrorButton);
			
			m_uplinkIndexButton = SoftKeyInfoFactory.CreateInstance(m_uplinkIndexButton);

			// The Mod Accuracy key is created last but added first. Creation order does not decide
			// where keys appear; the Add calls below do.
			m_ModAccuracyButton = SoftKeyInfoFactory.CreateInstance(m_ModAccuracyButton);
			// ========== Mod Accuracy Rotary ============ 
		
			m_ModAccuracyButton.ButtonStyle = RotaryStyle.Round;
			m_ModAccuracyButton.LabelText1 = "Mod Accuracy";
			((ISoftKeyInfo)m_ModAccuracyButton).Enabled = true;
			((ISoftKeyInfo)m_ModAccuracyButton).KeyState = SoftKeyStates.Regular;
			((ISoftKeyInfo)m_ModAccuracyButton).Name = "m_ModAccuracyButton";
			((ISoftKeyInfo)m_ModAccuracyButton).UserEnabled = false;
			((ISoftKeyInfo)m_ModAccuracyButton).Visible = true;

			// On maps to true and Off to false, matching the boolean parameter bound in BindData.
			m_ModAccuracyButton.AddElement("On", true);
			m_ModAccuracyButton.AddElement("Off", false);

			((ISoftKeyInfo)m_ModAccuracyButton).HelpContext = 14527;

			// ========== Average ==========
			m_averageButton.ButtonStyle = RotaryStyle.Round;
			m_averageButton.LabelText1 = "Average";
			((ISoftKeyInfo)m_averageButton).Name = "m_averageButton";
			((ISoftKeyInfo)m_averageButton).UserEnabled = false;

			// Average and Mirror Spectrum get string pairs rather than boolean values, and no
			// parameter is bound to either key in this class.
			m_averageButton.AddElement("On", "Off");

			// ========== Guard Interval ============ 
			m_guardIntervalButton.ButtonStyle = BranchStyle.Regular;
			m_guardIntervalButton.HelpContext = -1;
			m_guardIntervalButton.KeyState = SoftKeyStates.Regular;
			((ISoftKeyInfo)m_guardIntervalButton).Name = "m_guardIntervalButton";
			m_guardIntervalButton.LabelText1 = "Guard Interval";
			((ISoftKeyInfo)m_guardIntervalButton).UserEnabled = false;
			// Guard Interval and Test Range both open the Tx Power test range panel.
			m_guardIntervalButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerTestRangePanelInfo));

			// ========== Test Range ============ 
			m_testRangeButton.ButtonStyle = BranchStyle.Regular;
			m_testRangeButton.HelpContext = -1;
			m_testRangeButton.KeyState = SoftKeyStates.Regular;
			((ISoftKeyInfo)m_testRangeButton).Name = "m_testRangeButton";
			m_testRangeButton.LabelText1 = "Test Range";
			((ISoftKeyInfo)m_testRangeButton).UserEnabled = false;
			m_testRangeButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerTestRangePanelInfo));

			// ========== Limits ============
			m_limitsButton.ButtonStyle = BranchStyle.Regular;
			m_limitsButton.HelpContext = -1;
			m_limitsButton.KeyState = SoftKeyStates.Regular;
			m_limitsButton.LabelText1 = "Limits";		
			((ISoftKeyInfo)m_limitsButton).Name = "m_limitsButton";
			((ISoftKeyInfo)m_limitsButton).UserEnabled = false;
			m_limitsButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerLimitsPanelInfo));

			// ========== Meas Time============
			m_measTimeButton.ButtonStyle = BranchStyle.Regular;
			m_measTimeButton.HelpContext = -1;
			m_measTimeButton.KeyState = SoftKeyStates.Regular;
			m_measTimeButton.LabelText1 = "Meas Time";
			((ISoftKeyInfo)m_measTimeButton).Name = "m_measTimeButton";
			((ISoftKeyInfo)m_measTimeButton).UserEnabled = false;
			// Like Limits, both Meas Time and the Subcarrier key below open the Tx Power limits
			// panel.
			m_measTimeButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerLimitsPanelInfo));

			// ========== Subcarriers ============
			m_subcarrierButton.ButtonStyle = BranchStyle.Regular;
			m_subcarrierButton.HelpContext = -1;
			m_subcarrierButton.KeyState = SoftKeyStates.Regular;
			m_subcarrierButton.LabelText1 = "Subcarrier";	
			((ISoftKeyInfo)m_subcarrierButton).Name = "m_subcarrierButton";
			((ISoftKeyInfo)m_subcarrierButton).UserEnabled = false;
			m_subcarrierButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerLimitsPanelInfo));
			// The keys after the page break get explicit positions 0, 1, 3 and 4, in the order
			// Subcarrier, Sub Carrier No, Mirror Spectrum and Uplink Index; no key takes 2.
			m_subcarrierButton.Position = 0;

			// ========== Subcarrier ============
			m_subcarrierNoButton.ButtonStyle = ActiveFunctionStyle.LeftAligned;
			m_subcarrierNoButton.KeyState = SoftKeyStates.Regular;
			m_subcarrierNoButton.LabelText1 = "Sub Carrier No";
			m_subcarrierNoButton.Name = "m_subcarrierNoButton";
			m_subcarrierNoButton.HelpContext = -1;
			// The entry from SafeGet is first cast to IIntParameter, so a BurstIndex entry of any
			// other type throws InvalidCastException here; a null passes both casts.
			m_subcarrierNoButton.SelectedDataParameter = (IParameter)(IIntParameter) _dataDictionary.SafeGet("BurstIndex");
			m_subcarrierNoButton.Position = 1;

			// ========== Mirror Spectrum ============
			m_mirrorButton.ButtonStyle = RotaryStyle.Round;
			m_mirrorButton.LabelText1 = "Mirror Spectrum";
			((ISoftKeyInfo)m_mirrorButton).Name = "m_mirrorButton";
			((ISoftKeyInfo)m_mirrorButton).UserEnabled = false;
			
			m_mirrorButton.AddElement("On", "Off");
			m_mirrorButton.Position = 3;

			// ========== Uplink Index ============
			m_uplinkIndexButton.ButtonStyle = ActiveFunctionStyle.LeftAligned;
			m_uplinkIndexButton.KeyState = SoftKeyStates.Regular;
			m_uplinkIndexButton.LabelText1 = "Uplink Index";
			m_uplinkIndexButton.Name = "m_uplinkIndexButton";
			m_uplinkIndexButton.HelpContext = -1;
			// Uplink Index binds the same BurstIndex parameter as the Sub Carrier No key.
			m_uplinkIndexButton.SelectedDataParameter = (IParameter)(IIntParameter)_dataDictionary.SafeGet("BurstIndex");
			m_uplinkIndexButton.Position = 4;

			// Add buttons to the panel info
			base.Add(m_ModAccuracyButton);
			base.Add(m_averageButton);

			base.Add(m_guardIntervalButton);
			base.Add(m_testRangeButton);
			base.Add(m_limitsButton);
			
			base.Add(m_measTimeButton);
			// Keys added after the page break go on the next page of the panel.
			base.AddPageBreak();
			base.Add(m_subcarrierButton);

			base.Add(m_subcarrierNoButton);
			base.Add(m_mirrorButton);
			base.Add(m_uplinkIndexButton);

			base.Name	= "Mod Accuracy Setup";
			base.Title	= "Mod Accuracy Setup";
		}
		/// <summary>
		/// Both overrides only defer to the base class; this panel subscribes to no events of its
		/// own.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
		}
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
		}
	}
}
