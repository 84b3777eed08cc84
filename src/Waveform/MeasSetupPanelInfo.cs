/*
 * Builds a two-page measurement setup soft panel whose keys are bound by name to parameters in the
 * data dictionary, and keeps the readback text on the average type and phase noise keys in step
 * with their parameters. The constructor first fetches those two parameters. It then runs the
 * create, help-ID and add steps for page one, inserts a page break, and runs the same three steps
 * for page two; each step is virtual, so a subclass can replace any of them. Readback updates are
 * driven both by parameter change events and by the panel's ActiveContext event, and each update
 * is queued onto the soft panel's UI thread. ConnectEvents and DisconnectEvents attach and detach
 * the parameter subscriptions as a pair.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.MAC;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;

// String literal not localized

namespace Agilent.SA.Measurements.Waveform
{
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        #region Fields

        // Avg keys
        protected IActiveFunctionSoftKeyInfo _AvgNumber;
        protected IRotarySoftKeyInfo _AvgMode;
        protected IAutoOneOfNSoftKeyInfo _AvgType;

        // Meas Time
        protected IActiveFunctionSoftKeyInfo _MeasTime;

        // Sample rate
        protected IActiveFunctionSoftKeyInfo _SampleRate;

        // Time Average Number
        protected IActiveFunctionSoftKeyInfo _TimeAvgNumber;

        /// <summary>
        /// Phase noise optimization
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo _phaseNoiseOpt;
        /// <summary>
        /// Advanced menu
        /// </summary>
        protected IBranchSoftKeyInfo _Advanced;
        /// <summary>
        /// Measurement Preset
        /// </summary>
        protected IGreenSoftKeyInfo _MeasPreset;

        /// <summary>
        /// Source parameters for the readback labels on the average type and phase noise keys.
        /// ConnectEvents and both readback handlers use them directly, so the constructor's lookups
        /// must find both entries.
        /// </summary>
        private IEnumParameter m_AvgTypeParam;
        private IIntParameter m_PhaseNoiseOpt;

        protected IDataDictionary m_data;
        #endregion

        #region Construction
        public MeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            Name = "MeasSetup";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasSetupTitle;
            HelpContext = 9521;
            m_PhaseNoiseOpt = data.SafeGet<IIntParameter>("Phase Noise Opt");
            m_AvgTypeParam = _dataDictionary.SafeGet<IEnumParameter>("Average Type");

            // Avg keys
            CreateKeys(args);
            // Must run after CreateKeys, because it sets HelpContext on the key objects CreateKeys
            // assigned and does no null checks.
            InitializeHelpID();
            // Adds only the keys that are non-null. An override of CreateKeys that leaves a key
            // unset must therefore also override InitializeHelpID, which writes to every page-one
            // key.
            AddKeys(args);

            // Keys added after the break form the second page, which is why CreateKeys2 can reuse
            // positions 0, 4 and 5.
            AddPageBreak();

            // Settings keys
            CreateKeys2(args);
            InitializeHelpID2();
            AddKeys2(args);

            // Refreshes both readbacks each time the panel becomes active, so a change made while
            // the events were disconnected still shows up.
            ActiveContext += OnAvgType_AfterValueChanged;
            ActiveContext += OnPhaseNoiseOpt_AfterValueChanged;
        }
        #endregion

        #region Methods for the Softpanels

        /// <summary>
        /// Creates the page-one keys at positions 0 to 5: average count with its on/off state,
        /// average mode, average type branch, hardware time-average count, capture time, and sample
        /// rate. Each key is bound to a dictionary parameter looked up by name.
        /// </summary>
        protected virtual void CreateKeys(object[] args)
        {
            // Avg Number
            _AvgNumber = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_AvgNumber);
            _AvgNumber.Position = 0;
            _AvgNumber.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Average Number");
            _AvgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _AvgNumber.BinaryLeftText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On;
            _AvgNumber.BinaryRightText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off;
            _AvgNumber.ButtonStyle = ActiveFunctionStyle.HoldNumberLeftAutoRight;
            _AvgNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            
            // Avg Mode
            _AvgMode = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_AvgMode);
            _AvgMode.Position = 1;
            _AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            _AvgMode.ButtonStyle = RotaryStyle.Universal;
            _AvgMode.SetMultilineLabels(SoftpanelResources.AverageMode);

            // Each element pairs a display label with the ExpRepeat value that is stored in the
            // Average Mode parameter.
            _AvgMode.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exp);
            _AvgMode.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);

            // Avg type
            _AvgType = (IAutoOneOfNSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_AvgType);
            _AvgType.Position = 2;
            _AvgType.ButtonStyle = RotaryStyle.AutoOneOfNBranch;
            _AvgType.SetMultilineLabels(SoftpanelResources.AverageType);

            // Only the auto flag is bound here. The type itself is chosen in the AvgTypePanelInfo
            // submenu, and its label is shown through Readback1, which OnAvgType_AfterValueChanged
            // sets.
            _AvgType.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average Type Auto");

            // The submenu receives the same constructor arguments this panel was given.
            _AvgType.BranchContext = new SoftPanelActivationInfo(typeof(AvgTypePanelInfo), args );

            // Time Avg Number
            _TimeAvgNumber = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_TimeAvgNumber);
            _TimeAvgNumber.Position = 3;
            _TimeAvgNumber.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("HwAveraging");
            _TimeAvgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("HwAveragingAuto");
            _TimeAvgNumber.ButtonStyle = ActiveFunctionStyle.HoldNumberAutoRight;
            _TimeAvgNumber.SetMultilineLabels(SoftpanelResources.TimeAvgNum);
            // Pressing this key while it is disabled posts a settings-conflict error instead of
            // opening an entry.
            _TimeAvgNumber.DisabledClick += OnTimeAvgNumberDisabledClick;

            // Visibility is read from the hardware capability once, at construction; nothing in
            // this class re-evaluates it.
            _TimeAvgNumber.Visible = IFPathStateHelpers.IsHWVectorAverageAvailable;

            // Measurement Time
            _MeasTime = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_MeasTime);
            _MeasTime.ButtonStyle = ActiveFunctionStyle.Universal;
            _MeasTime.Position = 4;
            _MeasTime.Enabled = true;
            _MeasTime.SetMultilineLabels(SoftpanelResources.MeasTime);
            _MeasTime.Name = "_MeasTime";
            _MeasTime.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("WAV_CaptureTime");

            // Sample Rate
            _SampleRate = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_SampleRate);
            _SampleRate.ButtonStyle = ActiveFunctionStyle.Universal;
            _SampleRate.Position = 5;
            _SampleRate.SetMultilineLabels(SoftpanelResources.SampleRate);
            _SampleRate.Name = "_SampleRate";
            _SampleRate.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_SampleRate");
            // Like the time-average key, this is shown only when the capability check passes at
            // construction.
            _SampleRate.Visible = IFPathStateHelpers.IsArbitrarySampleRateAvailable;


        }

        protected virtual void InitializeHelpID()
        {
            _AvgNumber.HelpContext = 9522;
            _AvgMode.HelpContext = 9523;
            _AvgType.HelpContext = 9524;
            _MeasTime.HelpContext = 9525;
            _TimeAvgNumber.HelpContext = 9571;
            _SampleRate.HelpContext = 9574;
        }

        protected virtual void AddKeys(object[] args)
        {
            if (_AvgNumber != null)
                Add(_AvgNumber);
            if (_AvgMode != null)
                Add(_AvgMode);
            if (_AvgType != null)
                Add(_AvgType);
            if (_MeasTime != null)
                Add(_MeasTime);
            if (_TimeAvgNumber != null)
                Add(_TimeAvgNumber);
            if (_SampleRate != null)
                Add(_SampleRate);
        }

        /// <summary>
        /// create Meas Setup Page 2 keys
        /// </summary>
        /// <param name="args"></param>
        protected virtual void CreateKeys2(object[] args)
        {
            // PhaseNoiseOpt key
            _phaseNoiseOpt = (IAutoOneOfNSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_phaseNoiseOpt);
            _phaseNoiseOpt.Position = 0;
            _phaseNoiseOpt.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
            _phaseNoiseOpt.ButtonStyle = RotaryStyle.AutoOneOfNBranch;
            _phaseNoiseOpt.SetMultilineLabels(SoftpanelResources.PhNoiseOpt);
            // The argument array gives the phase noise submenu its own help IDs, in the order the
            // inline comments list.
            _phaseNoiseOpt.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo), 
                                                                       new object[]{ 9578,    // help context
                                                                                     9575,    // context menu help ID
                                                                                     9576,    // menu help ID close in
                                                                                     9577,    // menu help ID wide offset
                                                                                     9579});  // menu help ID fast tuning
            // Matches the first help ID passed to the submenu, so the key and its submenu share a
            // help topic.
            _phaseNoiseOpt.HelpContext = 9578;
            _phaseNoiseOpt.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;

            // Advanced Menu
            _Advanced = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_Advanced);
            _Advanced.SetMultilineLabels(SoftpanelResources.Advanced);
            _Advanced.Position = 4;
            _Advanced.ButtonStyle = BranchStyle.Universal;
            _Advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo), args);
            // Reduces to "ADC dither or IF gain available", because the last term can only be true
            // when IF gain is already available.
            _Advanced.Visible = IFPathStateHelpers.IsAdcDitherAvailable || IoUtils.IFGainIsAvailable || (IoUtils.IFGainIsAvailable && IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(_dataDictionary));

            // Measurement Preset
            _MeasPreset = SoftKeyInfoFactory.CreateInstance(_MeasPreset) as IGreenSoftKeyInfo;
            _MeasPreset.ButtonStyle = GreenButtonStyle.Universal;
            _MeasPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            _MeasPreset.Position = 5;
            // The click handler is attached once, here, not in ConnectEvents.
            _MeasPreset.Click += OnMeasPresetButtonClicked;
        }

        /// <summary>
        /// Only the preset key needs a help ID here, because the phase noise key gets its help ID
        /// in CreateKeys2.
        /// </summary>
        protected virtual void InitializeHelpID2()
        {
            _MeasPreset.HelpContext = 9530;
        }

        protected virtual void AddKeys2(object[] args)
        {
            if (_phaseNoiseOpt != null)
                Add(_phaseNoiseOpt);
            if (_MeasPreset != null)
                Add(_MeasPreset);
            if (_Advanced != null)
                Add(_Advanced);
        }

        /// <summary>
        /// Reports the conflict through the message service with SettingsConflict as the status
        /// number and the localized "averaging not available" text.
        /// </summary>
        private void OnTimeAvgNumberDisabledClick(object sender, EventArgs e)
        {
            string msg = Agilent.SA.Application.ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.AveragingIsNotAvailable);
            IMessageService msgMgr = InstrumentServiceProvider.GetService<IMessageService>();
            msgMgr.PostErrorMsg( ScpiStatusNumber.SettingsConflict, msg);
        }

        /// <summary>
        /// The base class runs first, and DisconnectEvents removes exactly the two subscriptions
        /// added here.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_AvgTypeParam.AfterValueChanged += OnAvgType_AfterValueChanged;
            m_PhaseNoiseOpt.AfterValueChanged += OnPhaseNoiseOpt_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_AvgTypeParam.AfterValueChanged -= OnAvgType_AfterValueChanged;
            m_PhaseNoiseOpt.AfterValueChanged -= OnPhaseNoiseOpt_AfterValueChanged;
        }

        /// <summary>
        /// Maps the average type to a readback label; for example, Vector shows the Voltage label.
        /// The value is read inside the delegate, so the label reflects the value at the time the
        /// queued delegate runs, on the soft panel's thread.
        /// </summary>
        private void OnAvgType_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker safeDelegate = delegate { 
                AverageStateFactory.AverageType type = (AverageStateFactory.AverageType)m_AvgTypeParam.Value; 
                switch (type)
                {
                    case AverageStateFactory.AverageType.LogVideo:
                         _AvgType.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.LogPwrVideo;
                         break;
                    case AverageStateFactory.AverageType.Vector:  
                        _AvgType.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Voltage;
                        break;
                    case AverageStateFactory.AverageType.MIN:  
                        _AvgType.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Min;
                        break;
                    case AverageStateFactory.AverageType.MAX: 
                        _AvgType.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Max;
                        break;
                    // Every type not listed above, including any value added later, is shown as
                    // power RMS.
                    default:  
                        _AvgType.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PwrRms;
                        break;
                }
            };
            ControlsHelper.SafeBeginInvoke(SoftPanel, safeDelegate);
        }

        /// <summary>
        /// Event handler for OnPhaseNoiseOpt_AfterValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPhaseNoiseOpt_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker safeDelegate = delegate {
                // The integer value is compared against the cast PhNoiseOptMenuChoice members. Any
                // value other than CloseIn or FastTuning, for example the wide-offset choice,
                // shows WideOffset.
                switch (m_PhaseNoiseOpt.Value)
                {
                    case (int)PhNoiseOptMenuChoice.CloseIn:
                        _phaseNoiseOpt.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CloseIn;
                        break;
                    case (int)PhNoiseOptMenuChoice.FastTuning:
                        _phaseNoiseOpt.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FastTuning;
                        break;
                    default:
                        _phaseNoiseOpt.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.WideOffset;
                        break;
                }
            };

            ControlsHelper.SafeBeginInvoke(SoftPanel, safeDelegate);
        }

        /// <summary>
        /// Does nothing while AppHelpProvider.State is true. Otherwise it asks the state manager,
        /// if one is registered, for a preset limited to the measurement.
        /// </summary>
        private void OnMeasPresetButtonClicked(object sender, EventArgs e)
        {
            if (! Agilent.SA.AppCommon.AppHelpProvider.State)
            {
                IStateManager stateMgr = InstrumentServiceProvider.GetService<IStateManager>();
                if (stateMgr != null)
                    stateMgr.Preset(PresetType.Measurement);
            }
        }
        #endregion
    }
}
