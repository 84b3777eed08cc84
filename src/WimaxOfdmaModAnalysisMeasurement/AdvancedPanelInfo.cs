/*
 * Builds the Advanced soft-key panel: the constructor creates nine keys, binds the rotary and
 * active-function keys to data-dictionary parameters, and points the branch keys at sub-panels.
 * Two readbacks are computed instead of bound. The equalizer training readback depends on both the
 * radio device and the training setting, and the phase noise readback maps an integer setting to a
 * resource string. Both are set once at construction and again in ConnectEvents, which subscribes
 * to three parameters that DisconnectEvents unsubscribes in the same way.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.SetupParameters;
using System;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	public class AdvancedPanelInfo : SoftPanelInfo
	{
		#region AdvancedPanel
		private IRotarySoftKeyInfo m_pilotInRCEButton;
		private IRotarySoftKeyInfo m_spectrumInvertButton;
		private IActiveFunctionSoftKeyInfo m_SymbolTimingAdjustButton;
		private IBranchSoftKeyInfo m_PilotTrackingButton;
		private IOneOfNBranchSoftKeyInfo m_EqualizerTrainingButton;
		private IRotarySoftKeyInfo m_EqSmoothingOnOffButton;
		private IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;
		private IRotarySoftKeyInfo m_IqMismatchCompensationButton;
		private IRotarySoftKeyInfo m_MultiCarrierFilterButton;
		#endregion AdvancedPanel

		public AdvancedPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
			: base(data)
		{
			InitializeComponent();
			BindParameters();
		}

		private void BindParameters()
		{
			SwitchLabelOnRadioDevice();
			// The handler ignores its sender and args, so calling it directly with this and
			// EventArgs.Empty sets the initial readback.
			UpdatePhaseReadback(this, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			#region AdvancedPanel

			// Setup of the pilot in RCE button
			m_pilotInRCEButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_pilotInRCEButton);
			m_pilotInRCEButton.ButtonStyle = RotaryStyle.TwoLabels;
			m_pilotInRCEButton.HelpContext = 20309;
			m_pilotInRCEButton.LabelText1 = "Pilot";
			m_pilotInRCEButton.LabelText2 = "In RMS/Pk RCE";
			m_pilotInRCEButton.Name = "m_pilotInRCEButton";
			m_pilotInRCEButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupPilotInRceResult");
			m_pilotInRCEButton.AddElement(m_pilotInRCEButton.SelectedEnumParameter);

			// Setup of the spectrum invert button.
			m_spectrumInvertButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_spectrumInvertButton);
            m_spectrumInvertButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.OneLabel;
			m_spectrumInvertButton.HelpContext = 20310;
			m_spectrumInvertButton.LabelText1 = "Spectrum";
			m_spectrumInvertButton.Name = "m_spectrumInvertButton";
			var selParam = _dataDictionary.SafeGet< Keysight.SA.Data.IEnumParameter>("SetupSpectrumInvertion");
			m_spectrumInvertButton.SelectedEnumParameter = selParam;
            m_spectrumInvertButton.AddElement("Normal", SpectrumInversion.Normal);
            m_spectrumInvertButton.AddElement("Invert", SpectrumInversion.Inverted);

			// Setup of the symbol timing adjust button
			m_SymbolTimingAdjustButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_SymbolTimingAdjustButton);
            m_SymbolTimingAdjustButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.TwoLabels;
			m_SymbolTimingAdjustButton.HelpContext = 20311;
			m_SymbolTimingAdjustButton.LabelText1 = "Symbol Timing";
			m_SymbolTimingAdjustButton.LabelText2 = "Adjust";
			m_SymbolTimingAdjustButton.Name = "m_SymbolTimingAdjustButton";
			m_SymbolTimingAdjustButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("SetupSymbolTimingAdjust");

			// Setup of the pilot tracking button
			m_PilotTrackingButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PilotTrackingButton);
            m_PilotTrackingButton.ButtonStyle = BranchStyle.OneLabel;
			m_PilotTrackingButton.HelpContext = 20386;
			m_PilotTrackingButton.LabelText1 = "Pilot Tracking";
			m_PilotTrackingButton.Name = "m_PilotTrackingButton";
			m_PilotTrackingButton.BranchContext = new SoftPanelActivationInfo(typeof(PilotTrackingPanelInfo));

			// Setup of the Equalizer Training button
			m_EqualizerTrainingButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_EqualizerTrainingButton);
            m_EqualizerTrainingButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.TwoLabels;
			m_EqualizerTrainingButton.HelpContext = 20315;
			m_EqualizerTrainingButton.LabelText1 = "Equalizer";
			m_EqualizerTrainingButton.LabelText2 = "Training";
			m_EqualizerTrainingButton.Name = "m_EqualizerTrainingButton";
			m_EqualizerTrainingButton.BranchContext = new SoftPanelActivationInfo(typeof(EqualizerTrainingPanelInfo));

			// Setup of the Equalizer Smooth On/Off button
			m_EqSmoothingOnOffButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_EqSmoothingOnOffButton);
			m_EqSmoothingOnOffButton.ButtonStyle = RotaryStyle.TwoLabels;
			m_EqSmoothingOnOffButton.HelpContext = 20250;
			m_EqSmoothingOnOffButton.LabelText1 = "Equalizer";
			m_EqSmoothingOnOffButton.LabelText2 = "Smoothing";
			m_EqSmoothingOnOffButton.Name = "m_EqSmoothingOnOffButton";
			m_EqSmoothingOnOffButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("SetupUseEqSmoothing");
			m_EqSmoothingOnOffButton.AddElement("On", "Off");

			// Setup of the Phase Noise Opt button
			m_PhNoiseOptButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OneLabel;
			m_PhNoiseOptButton.HelpContext = 20252;
			m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhaseNoiseOptionTitle;
			m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
			m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.PhNoiseOptPanelInfo), 
				20252, 20252, 20252, 20252, 20252);
			m_PhNoiseOptButton.UserEnabled = true;
			m_PhNoiseOptButton.Enabled = true;
            m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;

			// Setup of the I/Q Mismatch Compensation button
			m_IqMismatchCompensationButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_IqMismatchCompensationButton);
			m_IqMismatchCompensationButton.ButtonStyle = RotaryStyle.TwoLabels;
			m_IqMismatchCompensationButton.HelpContext = 20405;
			m_IqMismatchCompensationButton.LabelText1 = "I/Q Mismatch";
			m_IqMismatchCompensationButton.LabelText2 = "Compensation";
			m_IqMismatchCompensationButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("SetupIqMismatchCompensation");
			m_IqMismatchCompensationButton.AddElement("On", "Off");

			// Setup of the Multi Carrier Filter button
			m_MultiCarrierFilterButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_MultiCarrierFilterButton);
			m_MultiCarrierFilterButton.ButtonStyle = RotaryStyle.TwoLabels;
			m_MultiCarrierFilterButton.HelpContext = 20253;
			m_MultiCarrierFilterButton.LabelText1 = "Multi Carrier";
			m_MultiCarrierFilterButton.LabelText2 = "Filter";
			m_MultiCarrierFilterButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("SetupMultiChannelFilter");
			m_MultiCarrierFilterButton.AddElement("On", "Off");

			// Add the controls to AdvancedPanel
			Add(m_pilotInRCEButton);
			Add(m_spectrumInvertButton);
			Add(m_SymbolTimingAdjustButton);
			Add(m_PilotTrackingButton);
			Add(m_EqualizerTrainingButton);
			Add(m_EqSmoothingOnOffButton);
			Add(m_PhNoiseOptButton);
			Add(m_IqMismatchCompensationButton);
			Add(m_MultiCarrierFilterButton);
			#endregion AdvancedPanel

			// Set the properties for the panel
			HelpContext = 20385;
			Name = "AdvancedPanel";
			Title = "Advanced";
		}

		protected override void ConnectEvents()
		{
            base.ConnectEvents();
			_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device").AfterValueChanged += OnRadioDeviceChanged;
            // A change to the training setting reuses the radio device handler because the
            // readback text depends on both values.
            _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupEqualizerTraining").AfterValueChanged += OnRadioDeviceChanged;
            _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Phase Noise Opt").AfterValueChanged += UpdatePhaseReadback;
            // Refreshes the readbacks on reconnect, since changes made while disconnected raised no
            // event here.
            SwitchLabelOnRadioDevice();
            UpdatePhaseReadback(this, EventArgs.Empty);
        }

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

            _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device").AfterValueChanged -= OnRadioDeviceChanged;
            _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupEqualizerTraining").AfterValueChanged -= OnRadioDeviceChanged;
            // Each removal must match an addition in ConnectEvents with the same parameter name
            // and handler, or the panel stays subscribed after disconnect.
            _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Phase Noise Opt").AfterValueChanged -= UpdatePhaseReadback;
        }

		private void OnRadioDeviceChanged(object sender, EventArgs e)
		{
			SwitchLabelOnRadioDevice();
		}

		/// <summary>
		/// Recomputes the equalizer training readback from the current radio device and training
		/// values, so it serves as the change handler for either parameter.
		/// </summary>
		private void SwitchLabelOnRadioDevice()
		{
			var radioDeviceParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");
			// Mobile gets labels that name the preamble and every other device gets the plain
			// labels; for example, Mobile with UsePilots shows the "Pr && Pilots" text.
			if (radioDeviceParam.Value == Agilent.SA.Types.RadioDevice.Mobile)
			{
				var equalIzerTraining = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupEqualizerTraining");
				var radioXmitParam = (EqualizerTraining)equalIzerTraining.Value;

				// A training value outside these three cases leaves Readback1 unchanged.
				switch (radioXmitParam)
				{
					case EqualizerTraining.NoEqualization:
						m_EqualizerTrainingButton.Readback1 = "Preamble";
						break;
					case EqualizerTraining.UseData:
						m_EqualizerTrainingButton.Readback1 = "Pr, Data && Pilots";
						break;
					case EqualizerTraining.UsePilots:
						m_EqualizerTrainingButton.Readback1 = "Pr && Pilots";
						break;
				}
			}
			else
			{
				var equalIzerTraining = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupEqualizerTraining");
				var radioXmitParam = (EqualizerTraining)equalIzerTraining.Value;

				switch (radioXmitParam)
				{
					case EqualizerTraining.NoEqualization:
						m_EqualizerTrainingButton.Readback1 = "No Equalization";
						break;
					case EqualizerTraining.UseData:
						m_EqualizerTrainingButton.Readback1 = "Data && Pilots";
						break;
					case EqualizerTraining.UsePilots:
						m_EqualizerTrainingButton.Readback1 = "Pilots Only";
						break;
				}
			}
		}

		/// <summary>
		/// Update the readback.
		/// </summary>
		private void UpdatePhaseReadback(object sender, EventArgs args)
		{
			string readback;
			// Value 2 maps to wide offset and 3 to fast tuning; any other value, such as 0 or 1,
			// falls to close-in.
			switch (_dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Phase Noise Opt").Value)
			{
				case 2:
					readback = SoftpanelResources.PhNoiseOpt_WideOffset;
					break;
				case 3:
					readback = SoftpanelResources.PhNoiseOpt_FastTuning;
					break;
				default:
					readback = SoftpanelResources.PhNoiseOpt_CloseIn;
					break;
			}
			m_PhNoiseOptButton.Readback1 = readback;
		}
	}
}
