/*
 * Builds the top-level EVM measurement setup softkey panel with seven keys in positions 0 to 6:
 * averaging count with on/off, averaging mode, measurement type, branches to the PLCH, time slot
 * and advanced panels, and a measurement preset. The constructor may take the measurement object
 * from args[0] and hands it to the advanced panel's activation info. Whenever the panel becomes
 * the active context, the "EVM Meas Type" value decides which of the PLCH and time slot branches
 * are enabled. The preset key asks the instrument's state manager for a measurement preset.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	public class EVMMeasSetupPanelInfo : SoftPanelInfo
	{
		IDataDictionary m_data;
		readonly MeasurementBase m_theMeasurement;
		protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;
		protected IRotarySoftKeyInfo m_AvgMode;
		protected IOneOfNBranchSoftKeyInfo m_MeasType;
		protected IBranchSoftKeyInfo m_PLCH;
		protected IBranchSoftKeyInfo m_TimeslotSettings;
		protected IBranchSoftKeyInfo m_Advance;
		protected IGreenSoftKeyInfo m_MeasPreset;

		public EVMMeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			m_data = data;

			// If args is null or empty, or its first element is null or not a MeasurementBase,
			// m_theMeasurement stays null, and the advanced panel then receives null as its
			// argument.
			if (args != null)
			{
				if (args.Length > 0 && args[0] != null)
				{
					m_theMeasurement = args[0] as MeasurementBase;
				}
			}
			// This must run after m_theMeasurement is assigned, because InitializePanel1 captures
			// that field into the advanced branch's activation info.
			InitializeComponent();
		}

		/// <summary>
		/// Initializes the panel contents.
		/// </summary>
		private void InitializeComponent()
		{
			this.HelpContext = 40144; 
			ResourceManager res = new ResourceManager(typeof(EVMMeasSetupPanelInfo));
			InitializePanel1(res);
		}


		/// <summary>
		/// Sets up soft buttons and add them to the panel.
		/// </summary>
		protected void InitializePanel1(ResourceManager res)
		{
			// Each field is still null here, so only the argument's static type tells
			// CreateInstance which kind of soft key info object to build.
			m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum);
			m_AvgMode = SoftKeyInfoFactory.CreateInstance(m_AvgMode);
			m_MeasType = SoftKeyInfoFactory.CreateInstance(m_MeasType);
			m_PLCH = SoftKeyInfoFactory.CreateInstance(m_PLCH);
			m_TimeslotSettings = SoftKeyInfoFactory.CreateInstance(m_TimeslotSettings);
			m_Advance = SoftKeyInfoFactory.CreateInstance(m_Advance);
			m_MeasPreset = SoftKeyInfoFactory.CreateInstance(m_MeasPreset);

			// Each key loads its resource-backed properties from entries that start with the given
			// prefix.
			m_AvgHoldNum.SetPropertiesFromResource("EVMMeasSetup.AvgHoldNum.", res);
			m_AvgMode.SetPropertiesFromResource("EVMMeasSetup.AvgMode.", res);
			m_MeasType.SetPropertiesFromResource("EVMMeasSetup.MeasType.", res);
			m_PLCH.SetPropertiesFromResource("EVMMeasSetup.PLCHSettings.", res);
			m_TimeslotSettings.SetPropertiesFromResource("EVMMeasSetup.TimeSlotSettings.", res);
			m_Advance.SetPropertiesFromResource("EVMMeasSetup.Advance.", res);
			m_MeasPreset.SetPropertiesFromResource("EVMMeasSetup.MeasPreset.", res);

			// The BinaryInteger style, together with the On/Off texts, puts the integer "Average
			// Number" and the boolean "Average State" on one key.
			m_AvgHoldNum.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryInteger;
			m_AvgHoldNum.BinaryLeftText = "On";
			m_AvgHoldNum.BinaryRightText = "Off";  // this will make it an on/off 
			m_AvgHoldNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");	// Set the data parameter for the active function button
			m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

			m_AvgHoldNum.Position = 0;	// Set the button position on the softkey panel
			m_AvgHoldNum.HelpContext = 40147; 

			m_AvgMode.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Textual;
			// These elements map the displayed texts "Exp" and "Repeat" to the ExpRepeat values
			// held by the "Average Mode" parameter.
			m_AvgMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
			m_AvgMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
			m_AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");	// Set the data parameter for the rotary button
			m_AvgMode.Position = 1;	// Set the button position on the softkey panel
			m_AvgMode.HelpContext = 40148;

			m_MeasType.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Textual;
			m_MeasType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("EVM Meas Type");

			// set up the rpm menu for EVM meas type
			m_MeasType.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupMeasTypePanelInfo));

			m_MeasType.Position = 2;
			m_MeasType.HelpContext = 40149;

			m_PLCH.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Textual;
			m_PLCH.UserEnabled = true;
			m_PLCH.Enabled = true;
			// The Enabled values set here for the PLCH and time slot branches are only initial
			// states. MeasType_ValueChanged overwrites them each time this panel becomes active.
			m_PLCH.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupPLCHPanelInfo));
			m_PLCH.Position = 3;
			m_PLCH.HelpContext = 40150;

			m_TimeslotSettings.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Graphic;
			m_TimeslotSettings.UserEnabled = true;
			m_TimeslotSettings.Enabled = true;
			m_TimeslotSettings.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupTimeSlotPanelInfo));
			m_TimeslotSettings.Position = 4;
			m_TimeslotSettings.HelpContext = 40153;

			m_Advance.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Textual;
			m_Advance.UserEnabled = true;
			m_Advance.Enabled = true;
			// This is the only branch given constructor arguments, so the advanced panel receives
			// the measurement object, possibly null, as its args[0].
			m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupAdvancePanelInfo), new object[] { m_theMeasurement });
			m_Advance.Position = 5;
			m_Advance.HelpContext = 40157;

			m_MeasPreset.ButtonStyle = Agilent.SA.AppCommon.GreenButtonStyle.Textual;
			m_MeasPreset.Click += new EventHandler(OnMeasPresetPressed);
			m_MeasPreset.Position = 6;
			m_MeasPreset.HelpContext = 40165; 

			this.Add(m_AvgHoldNum);
			this.Add(m_AvgMode);
			this.Add(m_MeasType);
			this.Add(m_PLCH);
			this.Add(m_TimeslotSettings);
			this.Add(m_Advance);
			this.Add(m_MeasPreset);
			this.Title = res.GetString("EVMMeasSetup.Title");
			this.Name = "EVMMeasSetupPanelInfo"; 
			// Recomputes the branch enable states from the current measurement type on every
			// activation, not just once at construction.
			this.ActiveContext += new EventHandler(OnActiveContext);

			// set the panel's default active function to the averaging control if averaging is on:
			if (m_AvgHoldNum != null && (bool)_dataDictionary.SafeGet<IBooleanParameter>("Average State").Value == true)
				this.ActiveFunction = m_AvgHoldNum;
		}
		/// <summary>
		/// Lets code outside the panel reach the advanced branch and the preset key after
		/// construction.
		/// </summary>
		public IBranchSoftKeyInfo AdvanceButton
		{
			get
			{
				return m_Advance;
			}
		}
		public IGreenSoftKeyInfo MeasPresetButton
		{
			get{
				return m_MeasPreset;
			}
		}
		#region Callback methods invoked by the Main Soft Panel buttons for parameter updates

		/// <summary>
		/// Meas preset clicked
		/// </summary>
		private void OnMeasPresetPressed(object sender, EventArgs e)
		{
			// While AppHelpProvider.State is true, the click returns at once and no preset is
			// made.
			if (Agilent.SA.AppCommon.AppHelpProvider.State)
				return;
			// If no IStateManager service is available, the press has no effect.
			var stateManager = InstrumentServiceProvider.GetService<IStateManager>();
			if (stateManager != null)
			{
				// MeasPreset is a special preset
				stateManager.Preset(Agilent.SA.InstInterfaces.PresetType.MeasPreset);
			}
		}

		/// <summary>
		/// Informs SoftKey about data context change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveContext(object sender, EventArgs e)
		{
			MeasType_ValueChanged();
		}

		/// <summary>
		/// Informs Soft key about data parameter change
		/// </summary>
		private void MeasType_ValueChanged()
		{
			// There is a three-way choice. EnableTxDTimeSlots enables only the time slot branch,
			// and EnablePLCH enables only the PLCH branch. Any other value, such as a CLCH type,
			// disables both branches, so at most one of them is ever enabled.
			IEnumParameter ParameterType = _dataDictionary.SafeGet<IEnumParameter>("EVM Meas Type");
			if (ParameterType.Value.Equals(enumEVMMeasType.EnableTxDTimeSlots))  // TX-D time slots
			{
				this.m_TimeslotSettings.Enabled = true;
				this.m_PLCH.Enabled = false;
			}
			else if (ParameterType.Value.Equals(enumEVMMeasType.EnablePLCH))  // PLCH
			{
				this.m_TimeslotSettings.Enabled = false;
				this.m_PLCH.Enabled = true;
			}
			else  // DL2 CLCH or DL4 CLCH
			{
				this.m_TimeslotSettings.Enabled = false;
				this.m_PLCH.Enabled = false;
			}
		}

		/// <summary>
		/// Meas Type Callback
		/// </summary>
		/// <param name="sender">Sender of the event</param>
		/// <param name="e">An EventArgs class</param>
		private void OnMeasTypePressed(object sender, EventArgs e)
		{
			IEnumParameter ParameterType = _dataDictionary.SafeGet<IEnumParameter>("EVM Meas Type");
			if (ParameterType.Value.Equals(enumEVMMeasType.EnableTxDTimeSlots))
			{
				this.m_TimeslotSettings.Enabled = false;
				this.m_PLCH.Enabled = true;
			}
			else if (ParameterType.Value.Equals(enumEVMMeasType.EnablePLCH))
			{
				this.m_TimeslotSettings.Enabled = false;
				this.m_PLCH.Enabled = false;
			}
			else
			{
				this.m_TimeslotSettings.Enabled = true;
				this.m_PLCH.Enabled = false;
			}
		}
#endregion
	}
}
