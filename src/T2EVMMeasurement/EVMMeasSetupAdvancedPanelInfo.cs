/*
 * Builds the two-page advanced soft-key panel of the T2 EVM measurement setup and binds each key
 * to a named parameter in the data dictionary. InitializeComponent runs InitializePanelInfo, which
 * creates and configures the keys and adds them in display order, with a page break after the
 * sixth key. InitializePanelInfo also installs OnActiveContext, and the constructor then appends
 * two readback refreshers to the same ActiveContext delegate. ConnectEvents and DisconnectEvents
 * hook and unhook parameter change events so the IF gain and phase noise readbacks follow value
 * changes. OnActiveContext enables or disables MISO mode and frame tracking based on the current
 * transmission mode and trigger source.
 */
using System;
using System.Windows.Forms;

using Agilent.Sa.System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Data.Remote;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System.Resources;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	public class EVMMeasSetupAdvancedPanelInfo : SoftPanelInfo
	{
		#region SoftPanelInfo LTE TM
        
		protected IRotarySoftKeyInfo m_MirrorSpecFlag;
		protected IRotarySoftKeyInfo m_EqualizationFlag;
		protected IActiveFunctionSoftKeyInfo m_SampleRate;
		protected IRotarySoftKeyInfo m_OutofBandFilteringFlag;
		protected IOneOfNBranchSoftKeyInfo m_FFTStartPos;
		protected IOneOfNBranchSoftKeyInfo m_MISOMode;
		protected IRotarySoftKeyInfo m_FrameTracking;
		protected IAutoOneOfNSoftKeyInfo m_IFGain;
		protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;

		IDataDictionary m_data;
		readonly T2EVMMeasurement m_theMeasurement;

		/// <summary>
		/// Phase noise optimization parameter, fetched once in the constructor so that
		/// ConnectEvents and DisconnectEvents attach to and detach from the same object.
		/// </summary>
		IIntParameter m_phNoiseOpt = null;

		public EVMMeasSetupAdvancedPanelInfo(IDataDictionary data, object[] args)
			:
			base(data,args)
		{
			m_data = data;
			m_phNoiseOpt = m_data.SafeGet<IIntParameter>("Phase Noise Opt");

            // args[0] may carry the owning measurement; when args is null or empty, or the first
            // element is null or not a T2EVMMeasurement, m_theMeasurement stays null.
            if ((args != null) && (args.Length > 0) && (args[0] != null))
            {
                m_theMeasurement = args[0] as T2EVMMeasurement;
            }

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent ();
			// InitializePanelInfo assigns ActiveContext with a plain "=", which replaces any
			// earlier handlers, so the two readback refreshers must be appended after
			// InitializeComponent runs; placed before it, they would be dropped.
			ActiveContext += UpdatePhaseReadback;
			ActiveContext += UpdateIFGainReadback;
		}
        
		#endregion LTE TM


		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
            // Use this resource manager for all localizable strings.  DO NOT reference the resource
            // file directly, or runtime localization will not work.
            ResourceManager m_ResMgr = new ResourceManager(typeof(Agilent.SA.Measurements.T2EVMMeasurement.EVMMeasSetupPanelInfo));
            HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo;
            // Keys are built before Title and Name are set; every label string comes from the
            // EVMMeasSetupPanelInfo resource set created above, so each key passed to GetString
            // must exist in that resource set.
            InitializePanelInfo(m_ResMgr);
			Title = m_ResMgr.GetString("AdvancedPanelTitle");
			Name = "EVMMeasSetupAdvancedPanelInfo";
		}


		protected void InitializePanelInfo(ResourceManager res)
		{
			// Each field is still null at this point; the factory call returns a new key instance
			// of the field's declared interface, which is stored back into the field.
			m_MirrorSpecFlag = SoftKeyInfoFactory.CreateInstance(m_MirrorSpecFlag);
			m_EqualizationFlag = SoftKeyInfoFactory.CreateInstance(m_EqualizationFlag);
			m_SampleRate = SoftKeyInfoFactory.CreateInstance(m_SampleRate);
			m_OutofBandFilteringFlag = SoftKeyInfoFactory.CreateInstance(m_OutofBandFilteringFlag);
			m_FFTStartPos = SoftKeyInfoFactory.CreateInstance(m_FFTStartPos);
			m_MISOMode = SoftKeyInfoFactory.CreateInstance(m_MISOMode);
			m_FrameTracking = SoftKeyInfoFactory.CreateInstance(m_FrameTracking);
			m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);

			m_MirrorSpecFlag.ButtonStyle = RotaryStyle.Text;
			m_MirrorSpecFlag.LabelText1 = res.GetString("MirrorSpecFlagLabelText1");
			// AddElement pairs the text shown on the key with the parameter value it stands for,
			// here enumSpectrum members that match the MirrorSpecFlag enum parameter.
			m_MirrorSpecFlag.AddElement("Normal", enumSpectrum.Normal);
			m_MirrorSpecFlag.AddElement("Invert", enumSpectrum.Invert);
			m_MirrorSpecFlag.UserEnabled = true;
			m_MirrorSpecFlag.Enabled = true;
            m_MirrorSpecFlag.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("MirrorSpecFlag");
			// Position is the slot within the current page: the six keys added before AddPageBreak
			// use 0 to 5, and the three added after it restart at 0.
			m_MirrorSpecFlag.Position = 0;			
			// bind its help string.
			m_MirrorSpecFlag.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo_Control_1;
					
			m_EqualizationFlag.ButtonStyle = RotaryStyle.Text;
			m_EqualizationFlag.LabelText1 = res.GetString("EqualizationFlagLabelText1");
			// Boolean rotaries map "On" to true and "Off" to false; this key writes the parameter
			// named BlindEqualizationFlag.
			m_EqualizationFlag.AddElement("On", true);
			m_EqualizationFlag.AddElement("Off", false);
			m_EqualizationFlag.UserEnabled = true;
			m_EqualizationFlag.Enabled = true;
			m_EqualizationFlag.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("BlindEqualizationFlag");
			m_EqualizationFlag.Position = 1;			
			// bind its help string.
            m_EqualizationFlag.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo_Control_2;

            m_SampleRate.ButtonStyle = ActiveFunctionStyle.FrequencyForceAuto;
            m_SampleRate.LabelText1 = res.GetString("SampleRateLabelText1");
            m_SampleRate.BinaryLeftText = res.GetString("SampleRateBinaryLeftText");
            m_SampleRate.BinaryRightText = res.GetString("SampleRateBinaryRightText");
            m_SampleRate.Enabled = true;
            // One key carries both the SampleRate frequency value and the SampleRateState boolean,
            // in the FrequencyForceAuto style with the left and right binary texts set above.
            m_SampleRate.SelectedDataParameter = (IParameter)m_data.SafeGet<IFrequencyParameter>("SampleRate");
            m_SampleRate.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("SampleRateState"); 
			m_SampleRate.Position = 2;			
			// bind its help string.
			m_SampleRate.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo_Control_3;

			// ToggleWithText uses both label lines, unlike the single-line Text rotaries.
			m_OutofBandFilteringFlag.ButtonStyle = RotaryStyle.ToggleWithText;
			m_OutofBandFilteringFlag.LabelText1 = res.GetString("OutofBandFilteringFlagLabelText1");
			m_OutofBandFilteringFlag.LabelText2 = res.GetString("OutofBandFilteringFlagLabelText2");
			m_OutofBandFilteringFlag.AddElement("On", true);
			m_OutofBandFilteringFlag.AddElement("Off", false);
			m_OutofBandFilteringFlag.UserEnabled = true;
			m_OutofBandFilteringFlag.Enabled = true;
			m_OutofBandFilteringFlag.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("OutofBandFilteringFlag");
			m_OutofBandFilteringFlag.Position = 3;			
			// bind its help string.
			m_OutofBandFilteringFlag.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo_Control_4;
			
			m_FFTStartPos.ButtonStyle = OneOfNBranchStyle.TwoLine;
			m_FFTStartPos.LabelText1 = res.GetString("FFTStartPosLabelText1");
			m_FFTStartPos.LabelText2 = res.GetString("FFTStartPosLabelText2");
			m_FFTStartPos.UserEnabled = true;
			// BranchContext names the sub-panel this key opens; the FFTStartPos enum is bound to
			// the key as its data parameter.
			m_FFTStartPos.BranchContext = new SoftPanelActivationInfo(typeof (FFTStartPosPanelInfo));
            m_FFTStartPos.SelectedDataParameter = (IParameter)m_data.SafeGet<IEnumParameter>("FFTStartPos");
			m_FFTStartPos.Position = 4;			
			// bind its help string.
            m_FFTStartPos.HelpContext = (int)T2EVMMeasurement.helpContext.T2FFTStartPosPanelInfo;		

			m_MISOMode.ButtonStyle = OneOfNBranchStyle.TwoLine;
			m_MISOMode.LabelText1 = res.GetString("MISOModeLabelText1");
			m_MISOMode.LabelText2 = res.GetString("MISOModeLabelText2");
			// The MISO key starts user-disabled; at run time OnActiveContext toggles the Enabled
			// flag of the MISOMode parameter itself, not of this key.
			m_MISOMode.UserEnabled = false;
			m_MISOMode.BranchContext = new SoftPanelActivationInfo(typeof (MISOModePanelInfo));
            m_MISOMode.SelectedDataParameter = (IParameter)m_data.SafeGet<IEnumParameter>("MISOMode");
			m_MISOMode.Position = 5;			
			// bind its help string.
			m_MISOMode.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo_Control_6;

			m_FrameTracking.ButtonStyle = RotaryStyle.Text;
			m_FrameTracking.LabelText1 = res.GetString("FrameTrackingLabelText1");
			m_FrameTracking.AddElement("On", true);
			m_FrameTracking.AddElement("Off", false);
			m_FrameTracking.UserEnabled = true;
			m_FrameTracking.Enabled = true;
			m_FrameTracking.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("FrameTracking");
			// First slot on the second page, after the page break.
			m_FrameTracking.Position = 0;			
			// bind its help string.
			m_FrameTracking.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupAdvancedPanelInfo_Control_7;

			// BEGIN_IAUTOONEOFN
			m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
			m_IFGain.ButtonStyle = BranchStyle.Auto;
			m_IFGain.LabelText1 = res.GetString("IFGainLabelText1");
			// The readback is read at build time and refreshed whenever the IF gain setting changes.
			m_IFGain.Readback1 = GetReadbackText("IFGain");			
			m_IFGain.Visible = true;
			m_IFGain.Enabled = true;
			// The key's auto state is the separate IFGainAuto boolean, while its readback is taken
			// from the IFGain boolean.
			m_IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");					
			// The handler travels in the activation arguments, so when the IfGainPanelInfo
			// sub-panel invokes it, OnIfGainPanel_Activated can set that panel's help contexts.
			m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof (IfGainPanelInfo), new object[]{new EventHandler(OnIfGainPanel_Activated)});
			m_IFGain.Position = 1;			
			// bind its help string.
            m_IFGain.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupPanelInfo_Control_8;
			// END_IAUTOONEOFN
			
            m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Normal;
            m_PhNoiseOptButton.HelpContext = (int)T2EVMMeasurement.helpContext.AdvancedPanelInfo_Control_9;
            m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
            m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            // The sub-panel and all five of its help slots use the same
            // AdvancedPanelInfo_Control_9 context.
            m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
                (int)T2EVMMeasurement.helpContext.AdvancedPanelInfo_Control_9,
                (int)T2EVMMeasurement.helpContext.AdvancedPanelInfo_Control_9,
                (int)T2EVMMeasurement.helpContext.AdvancedPanelInfo_Control_9,
                (int)T2EVMMeasurement.helpContext.AdvancedPanelInfo_Control_9,
                (int)T2EVMMeasurement.helpContext.AdvancedPanelInfo_Control_9);
            m_PhNoiseOptButton.UserEnabled = true;
            m_PhNoiseOptButton.Position = 2;
            m_PhNoiseOptButton.Enabled = true;
            // The key is still added below but stays invisible when LOModeUtilities reports that
            // phase noise optimization is unavailable.
            m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;


			// The order of the Add calls sets display order; the page break separates the six
			// first-page keys from frame tracking, IF gain and phase noise optimization.
			Add(m_MirrorSpecFlag);
			Add(m_EqualizationFlag);
			Add(m_SampleRate);
			Add(m_OutofBandFilteringFlag);
			Add(m_FFTStartPos);
			Add(m_MISOMode);

			AddPageBreak();

			Add(m_FrameTracking);
			Add(m_IFGain);
            Add(m_PhNoiseOptButton);

			// When the factory returns a key, the sample rate key becomes the panel's active
			// function.
			if (m_SampleRate != null)
			{
				ActiveFunction = m_SampleRate;
			}
            //Automatically update the FrameTracking and MISOMode state when the Transmission Mode & TriggerSource state is changed
            ActiveContext = OnActiveContext;
		}

        protected override void ConnectEvents()
        {
            // Each subscription here is undone one-for-one in DisconnectEvents; any new
            // subscription needs a matching removal there, or the handler stays attached.
            base.ConnectEvents();
            m_phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
            // The IFGain boolean is looked up again on every call, so the handler is attached to
            // whatever object the dictionary returns at that moment.
            _dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged += UpdateIFGainReadback;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
            _dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged -= UpdateIFGainReadback;
        }

        /// <summary>
        /// Example: with Transmission Mode FFT, the MISOMode parameter is disabled, and any other
        /// mode enables it. With TriggerSource Pal, the frame tracking key is enabled, and any
        /// other source disables it. Both branches set a value each time, so a change is undone on
        /// the next activation.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            if (_dataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.FFT))
            {
				//Disable the MISO configuration for non-supported device. 
				((IScpiFactoryObject)_dataDictionary.SafeGet<IEnumParameter>("MISOMode")).Enabled = false;
            }
            else
            {
                ((IScpiFactoryObject)_dataDictionary.SafeGet<IEnumParameter>("MISOMode")).Enabled = true;
            }

			//Dynamically enable or disable FrameTracking state
			if (_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Pal))
			{
				 m_FrameTracking.Enabled = true;
			}
			else
			{
				m_FrameTracking.Enabled = false;
			}
          
        }
		/// <summary>
		/// sender is the opened panel, and any sender that is not an IfGainPanelInfo is ignored.
		/// The high gain and low gain keys share the Control_11 help context.
		/// </summary>
		private void OnIfGainPanel_Activated(object sender, EventArgs ea)
		{
			IfGainPanelInfo panelInfo = sender as IfGainPanelInfo;
			if (panelInfo != null)
			{
				panelInfo.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupPanelInfo_Control_8;
				panelInfo.IfGainAuto.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupPanelInfo_Control_10;
				panelInfo.HighGain.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupPanelInfo_Control_11;
				panelInfo.LowGain.HelpContext = (int)T2EVMMeasurement.helpContext.EVMMeasSetupPanelInfo_Control_11;
			}
		}

		/// <summary>
		/// The argument is the data dictionary key of a boolean: true gives "High Gain" and false
		/// gives "Low Gain". Both texts are fixed literals, not resource strings.
		/// </summary>
		private string GetReadbackText(string IFGain)
		{
			string returnStr;
			if (_dataDictionary.SafeGet<IBooleanParameter>(IFGain).Value)
				returnStr = "High Gain";
			else
				returnStr = "Low Gain";
			return returnStr;
		}

		private void UpdateIFGainReadback(object sender, EventArgs args)
		{
			m_IFGain.Readback1 = GetReadbackText("IFGain");
		}

        /// <summary>
        /// Reads Phase Noise Opt fresh from the dictionary rather than from m_phNoiseOpt. Value 2
        /// gives wide offset and 3 gives fast tuning; 1 and every other value, for example 0 or 4,
        /// fall to close-in.
        /// </summary>
        private void UpdatePhaseReadback(object sender, System.EventArgs args)
        {
            string readString;

            IIntParameter phNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            switch (phNoiseOpt.Value)
            {
                case 1:
                default:
                    readString = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
                case 2:
                    readString = SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                case 3:
                    readString = SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
            }
            m_PhNoiseOptButton.Readback1 = readString;
        }


		#endregion
	}
}
