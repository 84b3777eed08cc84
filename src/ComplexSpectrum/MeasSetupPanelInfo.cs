/*
 * Builds the Meas Setup soft panel for the complex spectrum measurement. The first page holds the
 * averaging, time-averaging and phase-noise keys; after a page break, a second page holds an
 * Advanced branch and a Meas Preset key. Key creation and adding are split into virtual
 * CreateKeys/AddKeys pairs that the constructor calls in order, so a subclass can replace or drop
 * keys. Two parameters, Average Type and Phase Noise Opt, are fetched once in the constructor.
 * Their handlers rewrite the readback text on the matching keys and are run through ActiveContext
 * and, between ConnectEvents and DisconnectEvents, after each value change.
 */
using Keysight.SA.Data;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Defines SoftPanel layout and Softkeys for the MeasSetup Panel.
    /// </summary>
    class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The key fields start null. CreateKeys fills them and AddKeys adds only the non-null
        /// ones, so an override can omit a key by leaving its field null.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _AvgNumber;
        protected IRotarySoftKeyInfo _AvgMode;
        protected IAutoOneOfNSoftKeyInfo _AvgType;
        protected IActiveFunctionSoftKeyInfo _TimeAvgNumber;
        protected IAutoOneOfNSoftKeyInfo _phaseNoiseOpt;
        protected IBranchSoftKeyInfo _Advanced;
        protected IGreenSoftKeyInfo _MeasPreset;

        /// <summary>
        /// Read only by the readback handlers; fetched once from the data dictionary in the
        /// constructor.
        /// </summary>
        private IEnumParameter m_AvgType;
        private IIntParameter m_PhaseNoiseOpt;

        /// <summary>
        /// Passes an empty argument array, which the Average Type and Advanced branch panels then
        /// receive as their args.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data)
            : this(data, new object[0])
        { }

        public MeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "MeasSetup";
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = 10053;

            m_AvgType = data.SafeGet<IEnumParameter>("Average Type");
            m_PhaseNoiseOpt = data.SafeGet<IIntParameter>("Phase Noise Opt");

            System.Resources.ResourceManager res =
                new System.Resources.ResourceManager(typeof(MeasSetupPanelInfo));

            // use polymorphism for subclass to add softkeys
            CreateKeys(args, res);
            // Runs after CreateKeys so its null checks see which keys were built. C# dispatches
            // virtual calls made from a constructor to the override, so a subclass's CreateKeys
            // and AddKeys run before its own constructor body and cannot rely on fields that body
            // sets.
            AddKeys(args);

            // Keys added after this break go on the next page, which holds the Advanced and Meas
            // Preset keys.
            AddPageBreak();

            CreateKeys2(args);
            AddKeys2(args);

            // Added to ActiveContext so both readbacks are also refreshed there, not only when a
            // value changes.
            ActiveContext += OnAvgTypeChanged;
            ActiveContext += OnPhaseNoiseOpt_ValueChanged;
        }

        /// <summary>
        /// Builds the first-page keys at positions 0 to 4, each bound to data dictionary parameters
        /// looked up by name.
        /// </summary>
        protected virtual void CreateKeys(object[] args, System.Resources.ResourceManager res)
        {
            _AvgNumber = SoftKeyInfoFactory.CreateInstance(_AvgNumber);
            _AvgNumber.ButtonStyle = ActiveFunctionStyle.FullheightHalfLabels;
            _AvgNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            _AvgNumber.Position = 0;
            _AvgNumber.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Average Number");
            _AvgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _AvgNumber.BinaryLeftText = SoftpanelResources.On;
            _AvgNumber.BinaryRightText = SoftpanelResources.Off;
            _AvgNumber.HelpContext = 10014;

            _AvgMode = SoftKeyInfoFactory.CreateInstance(_AvgMode);
            _AvgMode.ButtonStyle = RotaryStyle.Fullheight;
            _AvgMode.SetMultilineLabels(SoftpanelResources.AverageMode);
            _AvgMode.Position = 1;
            _AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            _AvgMode.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exp);
            _AvgMode.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            _AvgMode.HelpContext = 10015;

            _AvgType = SoftKeyInfoFactory.CreateInstance(_AvgType);
            _AvgType.ButtonStyle = RotaryStyle.Halfheight;
            _AvgType.SetMultilineLabels(SoftpanelResources.AverageType);
            _AvgType.Position = 2;
            // Shows the Auto flag and branches to AvgTypePanelInfo to pick a type; its readback
            // text comes from OnAvgTypeChanged rather than from a bound enum.
            _AvgType.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average Type Auto");
            _AvgType.BranchContext = new SoftPanelActivationInfo(typeof(AvgTypePanelInfo), args);
            _AvgType.HelpContext = 10016;

            
            // Binds HwAveraging and its Auto flag. Visibility is read once from IFPathStateHelpers
            // at construction, and pressing the key while it is disabled runs
            // OnTimeAvgNumberDisabledClick.
            _TimeAvgNumber = SoftKeyInfoFactory.CreateInstance(_TimeAvgNumber);
            _TimeAvgNumber.Position = 3;
            _TimeAvgNumber.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("HwAveraging");
            _TimeAvgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("HwAveragingAuto");
            _TimeAvgNumber.ButtonStyle = ActiveFunctionStyle.FullheightHalfLabelsActiveFunctionTitleOverride;
            _TimeAvgNumber.SetMultilineLabels(SoftpanelResources.TimeAvgNum);
            _TimeAvgNumber.DisabledClick +=OnTimeAvgNumberDisabledClick;
            _TimeAvgNumber.Visible = IFPathStateHelpers.IsHWVectorAverageAvailable;
            _TimeAvgNumber.HelpContext = 10070;


            // Shows only the Auto flag and branches to PhNoiseOptPanelInfo with a fixed argument
            // array instead of args. Its readback comes from OnPhaseNoiseOpt_ValueChanged, and its
            // visibility is taken once from LOModeUtilities.
            _phaseNoiseOpt = SoftKeyInfoFactory.CreateInstance(_phaseNoiseOpt);
            _phaseNoiseOpt.ButtonStyle = RotaryStyle.Halfheight;
            _phaseNoiseOpt.SetMultilineLabels(SoftpanelResources.PhNoiseOpt);
            _phaseNoiseOpt.Position = 4;
            _phaseNoiseOpt.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
            _phaseNoiseOpt.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
              new object[]
            {
                10085,
                10082,
                10083,
                10084,
                10085
            });
            _phaseNoiseOpt.HelpContext = 10085;
            _phaseNoiseOpt.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;
        }

        /// <summary>
        /// Adds the first-page keys in position order, skipping any that CreateKeys left null.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_AvgNumber != null)
                Add(_AvgNumber);

            if (_AvgMode != null)
                Add(_AvgMode);

            if (_AvgType != null)
                Add(_AvgType);

            if (_TimeAvgNumber != null)
                Add(_TimeAvgNumber);

            if (_phaseNoiseOpt != null)
                Add(_phaseNoiseOpt);
        }

        protected virtual void CreateKeys2(object[] args)
        {
            // Advanced passes the constructor's args on to AdvancedPanelInfo.
            _Advanced = SoftKeyInfoFactory.CreateInstance(_Advanced);
            _Advanced.ButtonStyle = BranchStyle.Hierarchical;
            _Advanced.SetMultilineLabels(SoftpanelResources.Advanced);
            _Advanced.Position = 4;
            _Advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo), args);
            
            _MeasPreset = SoftKeyInfoFactory.CreateInstance(_MeasPreset);
            _MeasPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            _MeasPreset.Position = 5;
            _MeasPreset.Click += OnMeasPresetButtonClicked;
            _MeasPreset.HelpContext = 10029;

            
        }

        /// <summary>
        /// Adds Meas Preset before Advanced; the null checks let an overriding CreateKeys2 leave
        /// either key out.
        /// </summary>
        protected virtual void AddKeys2(object[] args)
        {
            if (_MeasPreset != null)
                Add(_MeasPreset);

            if (_Advanced != null)
                Add(_Advanced);
        }

        /// <summary>
        /// Posts a SettingsConflict error with the function-not-available message and changes no
        /// setting.
        /// </summary>
        private void OnTimeAvgNumberDisabledClick(object sender, System.EventArgs e)
        {
            string message = ApplicationResourceHelper.GetMessage(CommonResources.FunctionNotAvailableInCurrentState);
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, message); 
        }

        /// <summary>
        /// Subscribes to the two parameters after the base wiring. DisconnectEvents removes exactly
        /// the same handlers, so the two methods must be changed together.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_AvgType.AfterValueChanged += OnAvgTypeChanged;
            m_PhaseNoiseOpt.AfterValueChanged += OnPhaseNoiseOpt_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_AvgType.AfterValueChanged -= OnAvgTypeChanged;
            m_PhaseNoiseOpt.AfterValueChanged -= OnPhaseNoiseOpt_ValueChanged;

        }

        /// <summary>
        /// Maps Average Type to the key's readback: Voltage, Minimum, Maximum and LogPwrVideo each
        /// get their own label, and any other value shows PwrRms. The label is set inside a
        /// MethodInvoker queued on the SoftPanel through ControlsHelper.SafeBeginInvoke, not
        /// directly on the thread that raised the event.
        /// </summary>
        private void OnAvgTypeChanged(object sender, System.EventArgs e)
        {
            MethodInvoker mi = () =>
            {
                switch ((AverageStateFactory.AverageType)m_AvgType.Value)
                {
                    case AverageStateFactory.AverageType.Voltage:
                        _AvgType.Readback1 = SoftpanelResources.Voltage;
                        break;
                    case AverageStateFactory.AverageType.Minimum:
                        _AvgType.Readback1 = SoftpanelResources.Min;
                        break;
                    case AverageStateFactory.AverageType.Maximum:
                        _AvgType.Readback1 = SoftpanelResources.Max;
                        break;
                    case AverageStateFactory.AverageType.LogPwrVideo:
                        _AvgType.Readback1 = SoftpanelResources.LogPwrVideo;
                        break;
                    default:
                        _AvgType.Readback1 = SoftpanelResources.PwrRms;
                        break;
                }
            };

            ControlsHelper.SafeBeginInvoke(this.SoftPanel, mi);
        }

        /// <summary>
        /// Runs a measurement preset through IStateManager, except while AppHelpProvider.State is
        /// true. Does nothing if the service is not available.
        /// </summary>
        private void OnMeasPresetButtonClicked(object sender, System.EventArgs e)
        {
            if (!AppHelpProvider.State)
            {
                IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
                if (stateManager != null)
                    stateManager.Preset(PresetType.MeasPreset);
            }
        }

        /// <summary>
        /// Follows the same pattern as OnAvgTypeChanged. Value 1 shows Close-In, 3 shows Fast
        /// Tuning, and any other value, for example 0 or 2, shows Wide Offset.
        /// </summary>
        private void OnPhaseNoiseOpt_ValueChanged(object sender, System.EventArgs e)
        {
            MethodInvoker mi = () =>
            {
                switch (m_PhaseNoiseOpt.Value)
                {
                    case 1:
                        _phaseNoiseOpt.Readback1 = SoftpanelResources.PhNoiseOpt_CloseIn;
                        break;
                    case 3:
                        _phaseNoiseOpt.Readback1 = SoftpanelResources.PhNoiseOpt_FastTuning;
                        break;
                    default:
                        _phaseNoiseOpt.Readback1 = SoftpanelResources.PhNoiseOpt_WideOffset;
                        break;
                }
            };

            ControlsHelper.SafeBeginInvoke(this.SoftPanel, mi);
        }
    }
}
