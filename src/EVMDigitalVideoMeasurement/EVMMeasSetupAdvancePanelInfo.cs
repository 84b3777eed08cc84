/*
 * Builds the advanced measurement-setup soft panel: rotary, data-entry and branch keys, each bound
 * to a named parameter in the data dictionary and laid out over two pages. The constructor caches
 * the "Phase Noise Opt" and "IFGain" parameters, builds the keys, and then hooks two readback
 * updaters to panel activation. ConnectEvents and DisconnectEvents attach and detach the same
 * updaters to those parameters' AfterValueChanged events. The IF gain readback shows "High Gain"
 * or "Low Gain" from the "IFGain" boolean, and the phase noise readback maps the LO mode integer
 * to a resource label. Branch keys open the IF gain, FFT start position and phase noise
 * optimization panels.
 */
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    using System;
    using System.Resources;

    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;

    using Keysight.SA.Data;

    
    /// <summary>
    /// EVM ET class that creates the MeasSetupAdvance panel.
    /// </summary>
    public class EVMMeasSetupAdvancePanelInfo : Application.SoftPanelInfo
    {
        /// <summary>
        /// Same dictionary the base receives; used here only for the two lookups in the
        /// constructor, while the rest of the class reads _dataDictionary.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Cached so ConnectEvents and DisconnectEvents subscribe and unsubscribe on the same
        /// object; UpdatePhaseReadback looks the parameter up again by name.
        /// </summary>
        private IIntParameter m_phNoiseOpt;
        /// <summary>
        /// Cached for the same reason, so the handler removed in DisconnectEvents is removed from
        /// the instance it was added to.
        /// </summary>
        private IBooleanParameter m_ifGainParam;

        /// <summary>
        /// Rotary to pick EVM reference type 
        /// </summary>
        private Application.IRotarySoftKeyInfo m_EVMRef;
        /// <summary>
        /// Rotary to pick IQ mismatch estimation type, standard or fast 
        /// </summary>
        private Application.IRotarySoftKeyInfo m_IQMismatch;
        /// <summary>
        /// Rotary to pick the DVB spectrum, whether to mirror or not 
        /// </summary>
        private Application.IRotarySoftKeyInfo m_DVBMirrorSpecFlag;
        /// <summary>
        /// Rotary to turn on/off equalisation filter 
        /// </summary>
        private Application.IRotarySoftKeyInfo m_EqualizationFlag;
        /// <summary>
        /// Active function to set sample rate 
        /// </summary>
        private Application.IActiveFunctionSoftKeyInfo m_SampleRate;
        /// <summary>
        /// Active function to set number of demodulated symbols 
        /// </summary>
        private Application.IActiveFunctionSoftKeyInfo m_NumDemodSymbols;
        /// <summary>
        /// Rotary to set whether to do out of band filtering 
        /// </summary>
        private Application.IRotarySoftKeyInfo m_OutofBandFilteringFlag;
        /// <summary>
        /// Button to enable/disable Low IF Gain Mode 
        /// </summary>
        private Application.IAutoOneOfNSoftKeyInfo m_IFGain;
        /// <summary>
        /// Button to enable FFT StartPos 
        /// </summary>
        private Application.IOneOfNBranchSoftKeyInfo m_FFTStartPos;
        /// <summary>
        /// Button to enable Phase Noise Opt. 
        /// </summary>
        protected Application.IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;

        /// <summary>
        /// Constructor of EVM Advanced Menu.
        /// </summary>
        public EVMMeasSetupAdvancePanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            m_phNoiseOpt = m_data.SafeGet<IIntParameter>("Phase Noise Opt");
            m_ifGainParam = m_data.SafeGet<IBooleanParameter>("IFGain");

            InitializeComponent();
            // "+=" keeps any handler already set, so the readbacks are refreshed on each
            // activation as well as on the parameter changes that ConnectEvents wires up.
            ActiveContext += UpdatePhaseReadback;
            ActiveContext += UpdateIFGainReadback;
        }

        /// <summary>
        /// Ignores sender and args, so it can serve as both an activation handler and a
        /// value-changed handler. The label follows the "IFGain" boolean even though the key's
        /// selection is bound to "IFGainAuto".
        /// </summary>
        private void UpdateIFGainReadback(object sender, EventArgs args)
        {
            m_IFGain.Readback1 = GetReadbackText("IFGain");
        }

        private void InitializeComponent()
        {
            ResourceManager res = new System.Resources.ResourceManager(typeof(EVMMeasSetupAdvancePanelInfo));

            HelpContext = 31153;
            InitializePanel(res);

            Title = res.GetString("Title");
            Name = "EVMMeasSetupAdvancePanelInfo";
        }

        /// <summary>
        /// Initializes the soft panel.
        /// </summary>
        /// <param name="res"></param>
        protected void InitializePanel(ResourceManager res)
        {
            // Each key must be created by the factory before any of its properties are set below;
            // the field passed in is still null at this point.
            m_EVMRef = Application.SoftKeyInfoFactory.CreateInstance(m_EVMRef);
            m_IQMismatch = Application.SoftKeyInfoFactory.CreateInstance(m_IQMismatch);
            m_DVBMirrorSpecFlag = Application.SoftKeyInfoFactory.CreateInstance(m_DVBMirrorSpecFlag);
            m_EqualizationFlag = Application.SoftKeyInfoFactory.CreateInstance(m_EqualizationFlag);
            m_SampleRate = Application.SoftKeyInfoFactory.CreateInstance(m_SampleRate);
            m_NumDemodSymbols = Application.SoftKeyInfoFactory.CreateInstance(m_NumDemodSymbols);
            m_OutofBandFilteringFlag = Application.SoftKeyInfoFactory.CreateInstance(m_OutofBandFilteringFlag);
            m_IFGain = Application.SoftKeyInfoFactory.CreateInstance(m_IFGain);
            m_FFTStartPos = Application.SoftKeyInfoFactory.CreateInstance(m_FFTStartPos);

            m_EVMRef.ButtonStyle = RotaryStyle.Fixed;
            m_EVMRef.LabelText1 = res.GetString("EVMRefLabelText1");
            // Each label is paired with the enumEVMRef value it stands for in the bound "EVMRef"
            // parameter.
            m_EVMRef.AddElement("RMS", enumEVMRef.RMS);
            m_EVMRef.AddElement("Max", enumEVMRef.Max);
            m_EVMRef.UserEnabled = true;
            m_EVMRef.Enabled = true;
            m_EVMRef.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("EVMRef");
            m_EVMRef.Position = 0;
            m_EVMRef.HelpContext = 31154;

            m_IQMismatch.ButtonStyle = RotaryStyle.Fixed;
            m_IQMismatch.LabelText1 = res.GetString("IQMismatchLabelText1");
            m_IQMismatch.AddElement("Std", enumIQMismatchEstType.Std);
            m_IQMismatch.AddElement("Fast", enumIQMismatchEstType.Fast);
            m_IQMismatch.UserEnabled = true;
            m_IQMismatch.Enabled = true;
            m_IQMismatch.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType");
            m_IQMismatch.Position = 1;
            m_IQMismatch.HelpContext = 31155;

            m_DVBMirrorSpecFlag.ButtonStyle = RotaryStyle.Fixed;
            m_DVBMirrorSpecFlag.LabelText1 = res.GetString("MirrorSpecFlagLabelText1");
            m_DVBMirrorSpecFlag.AddElement("Normal", enumSpectrum.Normal);
            m_DVBMirrorSpecFlag.AddElement("Invert", enumSpectrum.Inverted);
            m_DVBMirrorSpecFlag.UserEnabled = true;
            m_DVBMirrorSpecFlag.Enabled = true;
            m_DVBMirrorSpecFlag.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DVBMirrorSpecFlag");
            m_DVBMirrorSpecFlag.Position = 2;
            m_DVBMirrorSpecFlag.HelpContext = 31156;

            m_EqualizationFlag.ButtonStyle = RotaryStyle.Fixed;
            m_EqualizationFlag.LabelText1 = res.GetString("EqualizationFlagLabelText1");
            // This rotary works over a boolean rather than an enum: "On" maps to true and "Off" to
            // false of "BlindEqualizationFlag".
            m_EqualizationFlag.AddElement("On", true);
            m_EqualizationFlag.AddElement("Off", false);
            m_EqualizationFlag.UserEnabled = true;
            m_EqualizationFlag.Enabled = true;
            m_EqualizationFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag");
            m_EqualizationFlag.Position = 3;
            m_EqualizationFlag.HelpContext = 31161;

            // One key carries two parameters: the data entry edits the "SampleRate" frequency, and
            // the binary switch toggles the "SampleRateState" boolean.
            m_SampleRate.ButtonStyle = ActiveFunctionStyle.DataEntryWithBinarySwitch;
            m_SampleRate.LabelText1 = res.GetString("SampleRateLabelText1");
            m_SampleRate.BinaryLeftText = res.GetString("SampleRateBinaryLeftText");
            m_SampleRate.BinaryRightText = res.GetString("SampleRateBinaryRightText");
            m_SampleRate.Enabled = true;
            m_SampleRate.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("SampleRate");
            m_SampleRate.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SampleRateState");
            m_SampleRate.Position = 4;
            m_SampleRate.HelpContext = 31158;

            m_NumDemodSymbols.ButtonStyle = ActiveFunctionStyle.DataEntry;
            m_NumDemodSymbols.LabelText1 = res.GetString("NumDemodSymbolsLabelText1");
            // Bound to the integer "NumDemodSymbols" parameter, so entries go through that
            // parameter.
            m_NumDemodSymbols.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("NumDemodSymbols");
            m_NumDemodSymbols.Position = 5;
            m_NumDemodSymbols.HelpContext = 31159;

            m_OutofBandFilteringFlag.ButtonStyle = RotaryStyle.DualSelect;
            m_OutofBandFilteringFlag.LabelText1 = res.GetString("OutofBandFilteringFlagLabelText1");
            m_OutofBandFilteringFlag.LabelText2 = res.GetString("OutofBandFilteringFlagLabelText2");
            m_OutofBandFilteringFlag.AddElement("On", true);
            m_OutofBandFilteringFlag.AddElement("Off", false);
            m_OutofBandFilteringFlag.UserEnabled = true;
            m_OutofBandFilteringFlag.Enabled = true;
            m_OutofBandFilteringFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag");
            // Position restarts at 0 because this key opens the second page after AddPageBreak;
            // positions 0 to 3 are slots on that page, and 0 to 5 are slots on the first.
            m_OutofBandFilteringFlag.Position = 0;
            m_OutofBandFilteringFlag.HelpContext = 31160;

            m_IFGain = Application.SoftKeyInfoFactory.CreateInstance(m_IFGain);
            // The readback set below is computed once here and then refreshed by
            // UpdateIFGainReadback on activation and on each "IFGain" change while events are
            // connected.
            m_IFGain.ButtonStyle = BranchStyle.ActiveBranch;
            m_IFGain.LabelText1 = res.GetString("IFGainLabelText1");
            m_IFGain.Readback1 = GetReadbackText("IFGain");
            m_IFGain.Visible = true;
            m_IFGain.Enabled = true;
            m_IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // Opening the shared IfGainPanelInfo also runs OnIfGainPanel_Activated, which puts
            // this measurement's help contexts on that panel.
            m_IFGain.BranchContext = new Application.SoftPanelActivationInfo(
                typeof(Agilent.SA.Measurements.IfGainPanelInfo),
                new EventHandler(OnIfGainPanel_Activated)
            );

            m_IFGain.Position = 1;
            m_IFGain.HelpContext = 31248;

            m_FFTStartPos.ButtonStyle = OneOfNBranchStyle.ThreeChoice;
            m_FFTStartPos.LabelText1 = res.GetString("FFTStartPosLabelText1");
            m_FFTStartPos.LabelText2 = res.GetString("FFTStartPosLabelText2");
            m_FFTStartPos.UserEnabled = true;
            // The branch opens FFTStartPosPanelInfo with no activation handler, and the key's
            // value comes from the "FFTStartPos" enum.
            m_FFTStartPos.BranchContext = new Application.SoftPanelActivationInfo(typeof(FFTStartPosPanelInfo));
            m_FFTStartPos.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("FFTStartPos");
            m_FFTStartPos.Position = 2;
            m_FFTStartPos.HelpContext = 31700;

            m_PhNoiseOptButton = Application.SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Normal;
            m_PhNoiseOptButton.HelpContext = 40238;
            m_PhNoiseOptButton.LabelText1 = Application.ResourceCatalog.SoftpanelResources.PhNoiseOptTitle;
            m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            // The branch panel and every help context passed to it use 40238, the same value as
            // the key.
            m_PhNoiseOptButton.BranchContext = new Application.SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo), 40238, 40238, 40238, 40238, 40238);
            m_PhNoiseOptButton.UserEnabled = true;
            m_PhNoiseOptButton.Position = 3;
            m_PhNoiseOptButton.Enabled = true;
            // Visibility depends only on whether LOModeUtilities reports phase noise optimization
            // as available; the key is still added and enabled in either case.
            m_PhNoiseOptButton.Visible = Agilent.SA.Measurements.LOModeUtilities.PhaseNoiseOptimizationIsAvailable;

            // Add order sets the layout: six keys, a page break, then four keys, matching the
            // Position values set above.
            Add(m_EVMRef);
            Add(m_IQMismatch);
            Add(m_DVBMirrorSpecFlag);
            Add(m_EqualizationFlag);
            Add(m_SampleRate);
            Add(m_NumDemodSymbols);
            AddPageBreak();
            Add(m_OutofBandFilteringFlag);
            Add(m_IFGain);
            Add(m_FFTStartPos);
            Add(m_PhNoiseOptButton);
            
            if (m_SampleRate != null)
            {
                // Makes sample rate the panel's active function when the panel is built.
                ActiveFunction = m_SampleRate;
            }
        }

        /// <summary>
        /// Calls the base first, then subscribes both readback updaters to the cached parameter
        /// instances; DisconnectEvents removes exactly these subscriptions.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
            m_ifGainParam.AfterValueChanged += UpdateIFGainReadback;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Unsubscribes from the same cached instances used in ConnectEvents, so the handlers
            // added there are the ones removed.
            m_phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
            m_ifGainParam.AfterValueChanged -= UpdateIFGainReadback;
        }

        private void OnIfGainPanel_Activated(object sender, EventArgs ea)
        {
            // Any sender that is not an IfGainPanelInfo is ignored by this cast.
            IfGainPanelInfo info = sender as IfGainPanelInfo;
            if ( info != null)
            {
                // Replaces the IF gain panel's help contexts with this measurement's values; the
                // high and low gain keys share 31137.
                info.HelpContext = 31248;
                info.IfGainAuto.HelpContext = 31249;
                info.HighGain.HelpContext = 31137;
                info.LowGain.HelpContext = 31137;
            }
        }

        /// <summary>
        /// The IFGain argument is the dictionary key, not a value. For example,
        /// GetReadbackText("IFGain") returns "Low Gain" when that boolean is false and "High Gain"
        /// when it is true; both strings are literals rather than resources.
        /// </summary>
        private string GetReadbackText(string IFGain)
        {
            string retVal;

            if (_dataDictionary.SafeGet<IBooleanParameter>(IFGain).Value )
            {
                retVal = "High Gain";
            }
            else
            {
                retVal = "Low Gain";
            }

            return retVal;
        }

        private void  UpdatePhaseReadback(object sender, EventArgs args)
        {
            // Looks the parameter up by name again instead of using the cached m_phNoiseOpt; both
            // calls use the same key.
            IIntParameter param = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");

            string valueString;

            // Each of the three LOMode values maps to its own resource label. Any other integer
            // falls back to the close-in label, so an unknown mode reads the same as
            // CloseInPhaseNoise.
            switch (param.Value)
            {
                case (int)LOMode.CloseInPhaseNoise:
                    valueString = Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
                case (int)LOMode.WideOffsetPhaseNoise:
                    valueString = Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                case (int)LOMode.FastTuning:
                    valueString = Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
                default:
                    valueString = Application.ResourceCatalog.SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
            }

            m_PhNoiseOptButton.Readback1 = valueString;
        }
    }
}
