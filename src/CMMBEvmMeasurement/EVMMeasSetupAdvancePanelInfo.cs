/*
 * Builds a two-page soft panel of advanced EVM measurement settings. Each key is bound to a named
 * parameter in the data dictionary, so the keys read and write those values. The constructor fills
 * page one, inserts a page break and fills page two, then chains readback refreshers onto
 * ActiveContext after InitializePanel2 has assigned OnActiveContext to it. ConnectEvents and
 * DisconnectEvents pair subscriptions on the phase noise and IF gain parameters, so both readbacks
 * follow value changes. OnActiveContext enables or disables the sync trigger and frame tracking
 * keys from the current trigger source, and the sync trigger key restarts the owning measurement.
 */
using System;
using System.Data;
using System.Text;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SAP.MeasCore;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Represents the EVM Measurement Setup - Advance Soft Panel.
    /// </summary>
    public class EVMMeasSetupAdvancePanelInfo : SoftPanelInfo
    {
        #region Member Variables

        /// <summary>
        /// Holds the dictionary given to the constructor; OnSyncTriggerClick writes through it,
        /// while most other code reads through the base class's _dataDictionary.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Measurement taken from the first constructor argument and restarted by
        /// OnSyncTriggerClick; it stays null when args is null or empty, its first element is null,
        /// or that element is not a MeasurementBase.
        /// </summary>
        private readonly MeasurementBase m_theMeasurement;

        /// <summary>
        /// Cached "Phase Noise Opt" parameter; ConnectEvents and DisconnectEvents subscribe and
        /// unsubscribe on this one instance, so the two calls pair up.
        /// </summary>
        private IIntParameter m_phNoiseOpt;

        #endregion

        /// <summary>
        /// EVM Measurement Setup - Advance Soft Panel constructor. 
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// <param name="args">argument list</param>
        public EVMMeasSetupAdvancePanelInfo(IDataDictionary data, object[] args) :
            base(data, args)
        {
            m_data = data;
            m_phNoiseOpt = m_data.SafeGet<IIntParameter>("Phase Noise Opt");

            // The 'as' cast leaves m_theMeasurement null instead of throwing when args[0] is some
            // other type.
            if (args != null && args.Length > 0 && args[0] != null)
            {
                m_theMeasurement = args[0] as MeasurementBase;
            }

            HelpContext = 40157;
            ResourceManager res = new ResourceManager(typeof(EVMMeasSetupAdvancePanelInfo));

            // Page one keys are added, then a page break, then page two, so the keys in
            // InitializePanel2 restart their Position numbering at 0.
            InitializePanel1(res);
            AddPageBreak();
            InitializePanel2(res);
            // InitializePanel2 assigns ActiveContext with '=', so these handlers must be added
            // after it; adding them earlier would have them replaced. Each activation then runs
            // OnActiveContext and refreshes both readbacks.
            ActiveContext += UpdatePhaseReadback;
            ActiveContext += UpdateIFGainReadback;

            Title = res.GetString("Title");
            this.Name = "EVMMeasSetupAdvancePanelInfo";
        }

        /// <summary>
        /// Initializes the soft keys.
        /// </summary>
        private void InitializePanel1(ResourceManager res)
        {
            //Initializing the SoftKeys 
            m_EVMRef = SoftKeyInfoFactory.CreateInstance(m_EVMRef);
            m_MERLimit = SoftKeyInfoFactory.CreateInstance(m_MERLimit);
            m_MirrorSpecFlag = SoftKeyInfoFactory.CreateInstance(m_MirrorSpecFlag);
            m_SampleRate = SoftKeyInfoFactory.CreateInstance(m_SampleRate);
            m_NumDemodSymbols = SoftKeyInfoFactory.CreateInstance(m_NumDemodSymbols);
            m_EqualizationFlag = SoftKeyInfoFactory.CreateInstance(m_EqualizationFlag);
            m_SyncTrigger = SoftKeyInfoFactory.CreateInstance(m_SyncTrigger);
            //Set up the EVM Ref button
            m_EVMRef.ButtonStyle = RotaryStyle.Corner;
            m_EVMRef.LabelText1 = res.GetString("EVMRefLabelText1");
            m_EVMRef.AddElement("RMS", EVMRefEnum.RMS);
            m_EVMRef.AddElement("Max", EVMRefEnum.Max);
            m_EVMRef.UserEnabled = true;
            m_EVMRef.Enabled = true;
            m_EVMRef.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("EVM calculation reference");

            // Set up the MER Limit button
            m_MERLimit.ButtonStyle = ActiveFunctionStyle.Corner;
            m_MERLimit.LabelText1 = res.GetString("MERLimitLabelText1");
            m_MERLimit.BinaryLeftText = res.GetString("MERLimitBinaryLeftText");
            m_MERLimit.BinaryRightText = res.GetString("MERLimitBinaryRightText");
            m_MERLimit.Enabled = true;
            // The key is bound to two parameters: the limit value and the boolean MERLimitState,
            // whose two states the binary texts label.
            m_MERLimit.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("MERLimit"); ;
            m_MERLimit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MERLimitState");
            m_MERLimit.Position = 0;  // First softkey
            m_MERLimit.HelpContext = 40158;


            // Mirror Spec
            m_MirrorSpecFlag.ButtonStyle = RotaryStyle.Corner;
            m_MirrorSpecFlag.LabelText1 = res.GetString("MirrorSpecFlagLabelText1");
            m_MirrorSpecFlag.AddElement("Normal", SpectrumEnum.Normal);
            m_MirrorSpecFlag.AddElement("Invert", SpectrumEnum.Invert);
            m_MirrorSpecFlag.UserEnabled = true;
            m_MirrorSpecFlag.Enabled = true;
            m_MirrorSpecFlag.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MirrorSpectrum");
            m_MirrorSpecFlag.Position = 1;
            m_MirrorSpecFlag.HelpContext = 40159;

            // Sample Rate
            m_SampleRate.ButtonStyle = ActiveFunctionStyle.Corner;
            m_SampleRate.LabelText1 = res.GetString("SampleRateLabelText1");
            m_SampleRate.BinaryLeftText = res.GetString("SampleRateBinaryLeftText");
            m_SampleRate.BinaryRightText = res.GetString("SampleRateBinaryRightText");
            m_SampleRate.Enabled = true;
            m_SampleRate.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Sample Rate");
            m_SampleRate.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sample Rate State");
            m_SampleRate.Position = 2;
            m_SampleRate.HelpContext = 40160;

            // Demod Symbols
            m_NumDemodSymbols.ButtonStyle = ActiveFunctionStyle.Rectangular;
            m_NumDemodSymbols.LabelText1 = res.GetString("NumDemodSymbolsLabelText1");
            m_NumDemodSymbols.LabelText2 = res.GetString("NumDemodSymbolsLabelText2");
            m_NumDemodSymbols.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("NumDemodSymbols");
            m_NumDemodSymbols.Position = 3;
            m_NumDemodSymbols.HelpContext = 40161;

            // EqualizationFlag
            m_EqualizationFlag.ButtonStyle = RotaryStyle.Corner;
            m_EqualizationFlag.LabelText1 = res.GetString("EqualizationFlagLabelText1");
            // Rotary elements map to booleans here, so the key writes true for On and false for
            // Off into the bound Equalization parameter.
            m_EqualizationFlag.AddElement("On", true);
            m_EqualizationFlag.AddElement("Off", false);
            m_EqualizationFlag.UserEnabled = true;
            m_EqualizationFlag.Enabled = true;
            m_EqualizationFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Equalization");
            m_EqualizationFlag.Position = 4;
            m_EqualizationFlag.HelpContext = 40163;

            // Sync Trigger
            m_SyncTrigger.ButtonStyle = ImmediateActionStyle.Corner;
            m_SyncTrigger.LabelText1 = res.GetString("SyncTriggerLabelText1");
            m_SyncTrigger.UserEnabled = true;
            // Clicking runs OnSyncTriggerClick, which writes two parameters and restarts the
            // measurement rather than changing a bound value.
            m_SyncTrigger.Click = new EventHandler(OnSyncTriggerClick);
            m_SyncTrigger.Position = 5;
            m_SyncTrigger.HelpContext = 40164;


            // add the soft key to the panel collection
            Add(m_MirrorSpecFlag);
            Add(m_SampleRate);
            Add(m_NumDemodSymbols);
            Add(m_EqualizationFlag);
            Add(m_MERLimit);
            Add(m_SyncTrigger);
            if (m_MERLimit != null) ActiveFunction = m_MERLimit;
        }

        /// <summary>
        /// Initialize the Panel with EVM Measurement Setup - Advance SoftKeys.
        /// </summary>
        private void InitializePanel2(ResourceManager res)
        {
            //Initializing the SoftKeys 
            m_OutofBandFilteringFlag = SoftKeyInfoFactory.CreateInstance(m_OutofBandFilteringFlag);
            m_FFTStartPos = SoftKeyInfoFactory.CreateInstance(m_FFTStartPos);
            m_FrameTracking = SoftKeyInfoFactory.CreateInstance(m_FrameTracking);
            m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);

            // Out-of-band Filtering
            m_OutofBandFilteringFlag.ButtonStyle = RotaryStyle.Rectangular;
            m_OutofBandFilteringFlag.LabelText1 = res.GetString("OutofBandFilteringFlagLabelText1");
            m_OutofBandFilteringFlag.LabelText2 = res.GetString("OutofBandFilteringFlagLabelText2");
            m_OutofBandFilteringFlag.AddElement("On", true);
            m_OutofBandFilteringFlag.AddElement("Off", false);
            m_OutofBandFilteringFlag.UserEnabled = true;
            m_OutofBandFilteringFlag.Enabled = true;
            m_OutofBandFilteringFlag.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag");
            m_OutofBandFilteringFlag.Position = 0;
            m_OutofBandFilteringFlag.HelpContext = 40162;

            // FFT Start Position
            m_FFTStartPos.ButtonStyle = OneOfNBranchStyle.Rectangular;
            m_FFTStartPos.LabelText1 = res.GetString("FFTStartPosLabelText1");
            m_FFTStartPos.LabelText2 = res.GetString("FFTStartPosLabelText2");
            m_FFTStartPos.UserEnabled = true;
            // Branches to FFTStartPosPanelInfo, while the FFTStartPos enum parameter supplies the
            // key's selected value.
            m_FFTStartPos.BranchContext = new SoftPanelActivationInfo(typeof(FFTStartPosPanelInfo));
            m_FFTStartPos.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("FFTStartPos");
            m_FFTStartPos.Position = 1;
            m_FFTStartPos.HelpContext = 40217;

            //Frame Tracking
            m_FrameTracking.ButtonStyle = RotaryStyle.Corner;
            m_FrameTracking.LabelText1 = res.GetString("FrameTrackingLabelText1");
            m_FrameTracking.AddElement("On", true);
            m_FrameTracking.AddElement("Off", false);
            m_FrameTracking.UserEnabled = true;
            m_FrameTracking.Enabled = true;
            m_FrameTracking.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FrameTracking");
            m_FrameTracking.Position = 2;
            m_FrameTracking.HelpContext = 40231;

            // IFGain
            m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
            m_IFGain.ButtonStyle = BranchStyle.FixedSizeCorner;

            m_IFGain.LabelText1 = res.GetString("IFGainLabelText1");
            // Readback is computed here and refreshed whenever the IF gain setting changes.
            m_IFGain.Readback1 = GetReadbackText("IFGain");

            m_IFGain.Visible = true;
            m_IFGain.Enabled = true;
            // The key is bound to the boolean IFGainAuto parameter, while its readback text comes
            // from the separate IFGain parameter.
            m_IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // The handler is passed to IfGainPanelInfo as a branch argument;
            // OnIfGainPanel_Activated expects that sub-panel as its sender.
            m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(OnIfGainPanel_Activated) });
            m_IFGain.Position = 3;
            m_IFGain.HelpContext = 40233;

            // PHNoiseOpt
            m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Corner;
            m_PhNoiseOptButton.HelpContext = 40238;
            m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
            m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo), new object[] { 40238, 40238, 40238, 40238, 40238 });
            m_PhNoiseOptButton.UserEnabled = true;
            m_PhNoiseOptButton.Position = 4;
            m_PhNoiseOptButton.Enabled = true;
            // Visibility is decided once here from
            // LOModeUtilities.PhaseNoiseOptimizationIsAvailable, so the key stays hidden when the
            // option is not available.
            m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;


            // add the soft key to the panel collection
            Add(m_OutofBandFilteringFlag);
            Add(m_FFTStartPos);
            Add(m_FrameTracking);
            Add(m_IFGain);
            Add(m_PhNoiseOptButton);
            // Assigns rather than adds; the constructor appends the two readback handlers after
            // this method returns.
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Subscribes so the phase noise readback and the IF gain readback refresh after their
        /// parameters change; DisconnectEvents removes exactly these handlers.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
            // The IFGain parameter is looked up by name on each call. The unsubscribe in
            // DisconnectEvents only takes effect if that lookup returns the same instance.
            _dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged += UpdateIFGainReadback;
        }


        /// <summary>
        /// Removes the same two handlers from the same parameters, so later value changes no longer
        /// reach this panel's readbacks.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
            _dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged -= UpdateIFGainReadback;
        }

        #region Event Handling

        /// <summary>
        /// Runs on each activation and gates two keys on the current trigger source. Sync trigger
        /// is disabled only for Free_Run, and frame tracking is enabled only for OnScreenSurvey.
        /// For example, with OnScreenSurvey both keys end up enabled, and with Free_Run both are
        /// disabled.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            if (_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Free_Run))
            {
                m_SyncTrigger.Enabled = false;
            }
            else
            {
                m_SyncTrigger.Enabled = true;
            }

            if (_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.OnScreenSurvey))
            {
                m_FrameTracking.Enabled = true;
            }
            else
            {
                m_FrameTracking.Enabled = false;
            }
        }

        /// <summary>
        /// Sets SyncTrigFlag and zeroes ResetPeriod_Count before calling AbortAndRestart, so both
        /// values are already in place when the measurement restarts.
        /// </summary>
        protected void OnSyncTriggerClick(object sender, EventArgs e)
        {
            m_data.SafeGet<IBooleanParameter>("SyncTrigFlag").Value = true;
            m_data.SafeGet<IIntParameter>("ResetPeriod_Count").Value = 0;
            m_theMeasurement.AbortAndRestart();
        }

        /// <summary>
        /// Receives the IF gain sub-panel as sender and ignores any other sender. The high and low
        /// gain keys share help context 40235.
        /// </summary>
        private void OnIfGainPanel_Activated(object sender, EventArgs ea)
        {

            IfGainPanelInfo panel = sender as IfGainPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 40233;
                panel.IfGainAuto.HelpContext = 40234;
                panel.HighGain.HelpContext = 40235;
                panel.LowGain.HelpContext = 40235;
            }

        }

        #endregion

        #region private methods

        /// <summary>
        /// Reads the boolean parameter named by the argument: true yields "High Gain" and false
        /// yields "Low Gain". Both callers pass "IFGain".
        /// </summary>
        private string GetReadbackText(string IFGain)
        {
            string value;
            if (this._dataDictionary.SafeGet<IBooleanParameter>(IFGain).Value == true)
            {
                value = "High Gain";
            }
            else
            {
                value = "Low Gain";
            }
            return value;
        }

        private void UpdateIFGainReadback(object sender, EventArgs args)
        {
            m_IFGain.Readback1 = GetReadbackText("IFGain");
        }

        /// <summary>
        /// Re-reads the phase noise setting by name and maps it to a readback string. Any value
        /// other than CloseIn, WideOffset or FastTune falls back to the close-in text, so the
        /// readback is always assigned.
        /// </summary>
        private void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string str;
            IIntParameter phParam = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");

            switch ((PhaseNoiseOptimizationSetting)phParam.Value)
            {
                case PhaseNoiseOptimizationSetting.CloseIn:
                    {
                        str = SoftpanelResources.PhNoiseOpt_CloseIn;
                        break;
                    }
                case PhaseNoiseOptimizationSetting.WideOffset:
                    {
                        str = SoftpanelResources.PhNoiseOpt_WideOffset;
                        break;
                    }
                case PhaseNoiseOptimizationSetting.FastTune:
                    {
                        str = SoftpanelResources.PhNoiseOpt_FastTuning;
                        break;
                    }
                default:
                    {
                        str = SoftpanelResources.PhNoiseOpt_CloseIn;
                        break;
                    }
            }
            m_PhNoiseOptButton.Readback1 = str;
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// These fields are still null when the init methods pass them to
        /// SoftKeyInfoFactory.CreateInstance, which returns the instance stored back into each one.
        /// </summary>
        protected IRotarySoftKeyInfo m_EVMRef;
        protected IActiveFunctionSoftKeyInfo m_MERLimit;
        protected IRotarySoftKeyInfo m_MirrorSpecFlag;
        protected IActiveFunctionSoftKeyInfo m_SampleRate;
        protected IActiveFunctionSoftKeyInfo m_NumDemodSymbols;
        protected IRotarySoftKeyInfo m_EqualizationFlag;
        protected IImmediateActionSoftKeyInfo m_SyncTrigger;
        protected IRotarySoftKeyInfo m_OutofBandFilteringFlag;
        protected IOneOfNBranchSoftKeyInfo m_FFTStartPos;
        protected IRotarySoftKeyInfo m_FrameTracking;
        /// <summary>
        /// Auto one-of-N key that combines the IFGainAuto boolean binding with a branch to the IF
        /// gain sub-panel and a High/Low readback.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_IFGain;
        protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;
        #endregion
    }
}
