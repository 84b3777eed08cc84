/*
 * Builds a Y Scale soft-key panel whose reference value, scale per division, reference position
 * and auto-scaling keys are bound to different data-dictionary parameters depending on the current
 * display view and focused window. CreateYScaleSoftkeyInfo creates the keys first and then calls
 * UpdateDataParamters to bind them, so that binding relies on the keys already existing.
 * InitializePanel2 lays out the second page, using blank keys where a key is missing.
 * UpdateKeyState2 enables or disables two keys for one normalized view, and OnYScaleTypeClick
 * swaps the reference and scale bindings between the MER and EVM parameter sets. A second class
 * supplies an empty panel that carries only a title, a name and an optional help context.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ApplicationResource;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.ISDBTEvmResource;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Extends the amplitude Y Scale panel: it adds a scale-type key and replaces the
    /// reference-position layout and the parameter bindings of the inherited keys.
    /// </summary>
    public class YScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Rotary key that chooses between MER (ScaleType.Log) and EVM (ScaleType.Linear). It stays
        /// null until CreateAndInitScaleType runs, which is why InitializePanel2 checks it before
        /// adding it.
        /// </summary>
        protected IRotarySoftKeyInfo m_YScaleType;
        /// <summary>
        /// Passes null arguments, so the constructor below invokes no handler and leaves the help
        /// context as the base sets it.
        /// </summary>
        public YScalePanelInfo(IDataDictionary data) : this(data, null)
        {
        }

        public YScalePanelInfo(IDataDictionary data, object[] constructorArgs) : base(data, constructorArgs)
        {
            // We intended to use "constructorArgs[1]" to pass in the help context to the Y Scale panel.  
            // Up to this point however, some Y Scale panel already have help context defined and we do not
            // want those help context to be changed. This code is added to update all y scale panels to the 
            // same help context.
            //
            // Note(again): If there is already a specific help context for a Y Scale panel, we will just leave it
            // alone. It is the responsibility of each measurement to change that on their own.
            // 
            if (constructorArgs != null &&
                constructorArgs.Length > 0 &&
                constructorArgs[0] != null)
            {
                // The handler in element zero runs synchronously with this panel as sender, after
                // the base constructor has finished and before any help context from element one
                // is applied.
                EventHandler handler = constructorArgs[0] as EventHandler;

                handler(this, EventArgs.Empty);

                if (constructorArgs.Length > 1)
                {
                    // Element one is unboxed as an int, so it must hold a boxed int. A positive
                    // value such as 5 becomes the help context, while 0 or a negative value leaves
                    // the existing help context unchanged.
                    if ((int)constructorArgs[1] > 0)
                    {
                        HelpContext = (int)constructorArgs[1];
                    }
                }
            }
        }

        /// <summary>
        /// Only delegates to the base. The scale-type Click handler is attached in
        /// CreateAndInitScaleType, not here.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        /// <summary>
        /// The body is empty, so this panel does not run any base Initialize behaviour.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Create the softkey for this panel
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // Order matters: all keys are created before UpdateDataParamters runs, because that
            // method writes SelectedDataParameter, Visible and HelpContext on _refValue,
            // _scalePerDiv, _refPosition and _autoScaling.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
            CreateAndInitScaleType();
            UpdateDataParamters();
        }

        /// <summary>
        /// Initialize ref position  button state.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            // CreateInstance receives the current field value and its result replaces the field.
            // The three elements map the labels Top, Ctr and Bot onto the YRefPosition values.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = SoftpanelResources.ReferencePosition;
            _refPosition.AddElement("Top", YRefPosition.Top);
            _refPosition.AddElement("Ctr", YRefPosition.Center);
            _refPosition.AddElement("Bot", YRefPosition.Bottom);
        }


        private void CreateAndInitScaleType()
        {
            m_YScaleType = SoftKeyInfoFactory.CreateInstance(m_YScaleType);
            m_YScaleType.ButtonStyle = RotaryStyle.Incrementing;
            m_YScaleType.LabelText1 = SoftpanelResources.ScaleType;
            m_YScaleType.UserEnabled = true;
            // MER is tied to ScaleType.Log and EVM to ScaleType.Linear. UpdateDataParamters and
            // OnYScaleTypeClick test these same enum values to pick their parameter sets.
            m_YScaleType.AddElement("MER", ScaleType.Log);
            m_YScaleType.AddElement("EVM", ScaleType.Linear);
            m_YScaleType.Click += OnYScaleTypeClick;

            var scaleType = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");
            // Ties the key's shown element to the YScaleType parameter, which the other methods in
            // this class read to decide between the MER and EVM bindings.
            m_YScaleType.SelectedEnumParameter = scaleType;

            m_YScaleType.HelpContext = 40416;

            var dispViewType = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            // The key is shown only when the view is ConstellationDiagram and the IQ window focus
            // is ConstlScreen. Every other case reaches the hide at the end of the method. For
            // example, ConstellationDiagram with DemodSymbolScreen focus hides the key.
            if (dispViewType.Value.Equals(ViewType.ConstellationDiagram)) // constellation screen active
            {
                var segSpectrumScreen =
                    _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value as
                        QuadWindowTypeEnum?;

                // The as-cast yields null when the focus value is not a QuadWindowTypeEnum; the
                // null check then fails and the key ends up hidden.
                if (segSpectrumScreen != null && (QuadWindowTypeEnum)segSpectrumScreen ==
                    QuadWindowTypeEnum.ConstlScreen) // IQ amplitude screen
                {
                    m_YScaleType.Visible = true;
                    return;
                }
            }

            m_YScaleType.Visible = false;
        }


        /// <summary>
        /// Slots are filled in a fixed order: scale type, reference offset, microwave path control,
        /// internal preamp, reference position, auto scaling. A blank key stands in for any missing
        /// key, so later keys keep their positions instead of shifting.
        /// </summary>
        protected override void InitializePanel2()
        {
            _internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
            _internalPreamp.LabelText1 = SoftpanelResources.Internal;
            _internalPreamp.LabelText2 = SoftpanelResources.Preamp;
            _internalPreamp.ButtonStyle = BranchStyle.PressActivate;
            _internalPreamp.Enabled = true;
            _internalPreamp.KeyState = SoftKeyStates.Normal;
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;
            // The preamp key is shown only when neither front-end gain nor RF input power ranging
            // is available.
            _internalPreamp.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
            _internalPreamp.HelpContext = 3036;

            if (m_YScaleType != null)
            {
                Add(m_YScaleType);
            }
            else
            {
                AddBlankKey();
            }

            if (_refOffset != null)
            {
                Add(_refOffset);
            }
            else
            {
                AddBlankKey();
            }

            // When the dictionary lacks this parameter, a blank key takes its slot. When the
            // parameter is present, the key's Enabled and Visible both copy the parameter's
            // Enabled state as it is at this moment.
            if (_dataDictionary.Contains("Microwave Path Control")) // if MPC is available
            {
                var microwavePathControl =
                    _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                _microwavePathControl = SoftKeyInfoFactory.CreateInstance(_microwavePathControl);
                _microwavePathControl.LabelText1 = SoftpanelResources.MicroWavePathCtrl;
                _microwavePathControl.ButtonStyle = OneOfNBranchStyle.OneOfN;
                _microwavePathControl.Enabled = microwavePathControl.Enabled;
                _microwavePathControl.KeyState = SoftKeyStates.Normal;
                _microwavePathControl.Name = _microwavePathControl.ToString();
                _microwavePathControl.Visible = microwavePathControl.Enabled;
                _microwavePathControl.SelectedEnumParameter = microwavePathControl;
                _microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
                _microwavePathControl.HelpContext = 4027;

                Add(_microwavePathControl);
            }
            else
            {
                AddBlankKey();
            }

            Add(_internalPreamp);

            if (_refPosition != null)
            {
                Add(_refPosition);
            }
            else
            {
                AddBlankKey();
            }

            if (_autoScaling != null)
            {
                Add(_autoScaling);
            }
            else
            {
                AddBlankKey();
            }
        }

        /// <summary>
        /// Binds the four inherited keys to parameters that match the current view and, for three
        /// views, the focused window, and sets their help contexts. Views without a Y axis hide the
        /// keys instead. Unmatched cases leave bindings and visibility untouched, and no branch
        /// here sets Visible back to true.
        /// </summary>
        protected virtual void UpdateDataParamters()
        {
            // If DispViewType's value is not a ViewType, the as-cast yields null and the switch
            // falls to the default case, changing nothing.
            switch (_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value as ViewType?)
            {
                // These three views hide all four keys and rebind nothing.
                case ViewType.NumericResult:
                case ViewType.ChannelImpulseResponse:
                case ViewType.TmccDecode:
                    _refValue.Visible = false;
                    _scalePerDiv.Visible = false;
                    _refPosition.Visible = false;
                    _autoScaling.Visible = false;
                    break;

                case ViewType.ConstellationDiagram:
                    var constlScreen =
                        _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value as QuadWindowTypeEnum?;
                    switch (constlScreen)
                    {
                        // Log selects the MER parameter pair; any other scale type selects the EVM
                        // pair. Only the MER branch sets help contexts, so in the EVM branch these
                        // two keys keep whatever help context they already had.
                        case QuadWindowTypeEnum.ConstlScreen:
                            // MER versus Subcarrier Amplitude 
                            if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                            {
                                _refValue.SelectedDataParameter =
                                    _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                _scalePerDiv.SelectedDataParameter =
                                    _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                                _refValue.HelpContext = 40303;
                                _scalePerDiv.HelpContext = 40310;
                            }
                            else // EVM Mag versus Subcarrier Amplitude  
                            {
                                _refValue.SelectedDataParameter =
                                    _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                _scalePerDiv.SelectedDataParameter =
                                    _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                            }

                            // The reference position and auto scaling use the LogMERVsSubcarr
                            // parameters under both scale types, so MER and EVM share these two
                            // settings.
                            _refPosition.SelectedEnumParameter =
                                _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                            _autoScaling.SelectedBooleanParameter =
                                _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                            _refPosition.HelpContext = 40318;
                            _autoScaling.HelpContext = 40324;
                            break;

                        // The demodulation symbol and carrier windows hide all four keys, like the
                        // non-graph views above.
                        case QuadWindowTypeEnum.DemodSymbolScreen:
                        case QuadWindowTypeEnum.DemodCarrierScreen:
                            _refValue.Visible = false;
                            _scalePerDiv.Visible = false;
                            _refPosition.Visible = false;
                            _autoScaling.Visible = false;
                            break;

                        default:
                            break;
                    }
                    break;

                // Each focused window of this view selects its own parameter set, named by the
                // AMP, Phase or GD infix, together with its own help contexts. An unmatched window
                // changes nothing.
                case ViewType.ChannelFFResponse:
                    var frScreen = _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value
                        as
                        ChannelFreqResponseWindowTypeEnum?;
                    switch (frScreen)
                    {
                        // These are the same parameters and help contexts as the flatness view's
                        // amplitude window further down, so both views share one set of
                        // amplitude-versus-subcarrier scale settings.
                        case ChannelFreqResponseWindowTypeEnum.AmptdScreen:
                            _refValue.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                            _scalePerDiv.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                            _refPosition.SelectedEnumParameter =
                                _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                            _autoScaling.SelectedBooleanParameter =
                                _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                            _refValue.HelpContext = 40304;
                            _scalePerDiv.HelpContext = 40311;
                            _refPosition.HelpContext = 40319;
                            _autoScaling.HelpContext = 40325;
                            break;

                        case ChannelFreqResponseWindowTypeEnum.PhaseScreen:
                            _refValue.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                            _scalePerDiv.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                            _refPosition.SelectedEnumParameter =
                                _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                            _autoScaling.SelectedBooleanParameter =
                                _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                            _refValue.HelpContext = 40305;
                            _scalePerDiv.HelpContext = 40312;
                            _refPosition.HelpContext = 40320;
                            _autoScaling.HelpContext = 40326;

                            break;
                        case ChannelFreqResponseWindowTypeEnum.GdScreen:
                            _refValue.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                            _scalePerDiv.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                            _refPosition.SelectedEnumParameter =
                                _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                            _autoScaling.SelectedBooleanParameter =
                                _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

                            _refValue.HelpContext = 40306;
                            _scalePerDiv.HelpContext = 40313;
                            _refPosition.HelpContext = 40321;
                            _autoScaling.HelpContext = 40327;
                            break;

                        default:
                            break;
                    }
                    break;

                // This view checks no window focus and always binds the AMPVsTime parameters.
                case ViewType.TimeSymbolEvm:
                    _refValue.SelectedDataParameter =
                        _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                    _scalePerDiv.SelectedDataParameter =
                        _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                    _refPosition.SelectedEnumParameter =
                        _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                    _autoScaling.SelectedBooleanParameter =
                        _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                    _refValue.HelpContext = 40307;
                    _scalePerDiv.HelpContext = 40314;
                    _refPosition.HelpContext = 40322;
                    _autoScaling.HelpContext = 40328;
                    break;

                case ViewType.SegmentSpectFlatness:
                    var flatnessScreen =
                        _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_SF").Value as
                            SpectralFlatnessWindowTypeEnum?;
                    switch (flatnessScreen)
                    {
                        case SpectralFlatnessWindowTypeEnum.AmptdScreen:
                            _refValue.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                            _scalePerDiv.SelectedDataParameter =
                                _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                            _refPosition.SelectedEnumParameter =
                                _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                            _autoScaling.SelectedBooleanParameter =
                                _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                            _refValue.HelpContext = 40304;
                            _scalePerDiv.HelpContext = 40311;
                            _refPosition.HelpContext = 40319;
                            _autoScaling.HelpContext = 40325;
                            break;

                        // In the flatness view the phase window hides the keys, whereas the phase
                        // window of the channel frequency response view binds its own parameters.
                        case SpectralFlatnessWindowTypeEnum.PhaseScreen:
                            _refValue.Visible = false;
                            _scalePerDiv.Visible = false;
                            _refPosition.Visible = false;
                            _autoScaling.Visible = false;
                            break;

                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Runs the base update first, then adjusts only the reference-position and auto-scaling
        /// keys. If any of the three parameters is missing, both keys keep whatever state the base
        /// left.
        /// </summary>
        protected override void UpdateKeyState2()
        {
            base.UpdateKeyState2();

            var displayMode = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            var FRscreen = _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR");
            var isNormalized = _dataDictionary.SafeGet<IBooleanParameter>("NormalizeState");

            // The keys are disabled only when all three conditions hold. For example,
            // NormalizeState true, ChannelFFResponse and AmptdScreen disable them, while the same
            // settings with PhaseScreen enable them.
            if (isNormalized != null && displayMode != null && FRscreen != null)
            {
                // we need to disable these 2 softkeys only for normalize
                // enable them for other modes
                if (isNormalized.Value &&
                    (ViewType?)displayMode.Value == ViewType.ChannelFFResponse &&
                    (ChannelFreqResponseWindowTypeEnum?)FRscreen.Value == ChannelFreqResponseWindowTypeEnum.AmptdScreen)
                    // User does not have access
                {
                    // UserEnabled is raised around the Enabled writes and lowered afterwards, so
                    // both branches leave UserEnabled false and differ only in the Enabled value.
                    _refPosition.UserEnabled = true;
                    _autoScaling.UserEnabled = true;

                    _refPosition.Enabled = false;
                    _autoScaling.Enabled = false;

                    _refPosition.UserEnabled = false;
                    _autoScaling.UserEnabled = false;
                }
                else
                {
                    _refPosition.UserEnabled = true;
                    _autoScaling.UserEnabled = true;

                    _refPosition.Enabled = true;
                    _autoScaling.Enabled = true;

                    _refPosition.UserEnabled = false;
                    _autoScaling.UserEnabled = false;
                }
            }
        }

        /// <summary>
        /// Handles presses of the scale-type key. It acts only under the same view and focus
        /// condition that makes the key visible, and does nothing otherwise.
        /// </summary>
        protected void OnYScaleTypeClick(object sender, EventArgs e)
        {
            var dispViewType = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            if (dispViewType.Value.Equals(ViewType.ConstellationDiagram)) // constellation screen active
            {
                var constlScreenParam = _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ");
                var constlScreen = constlScreenParam.Value as QuadWindowTypeEnum?;

                if (constlScreen != null && constlScreen == QuadWindowTypeEnum.ConstlScreen) // IQ amplitude screen
                {
                    var scaleType = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");
                    // Binds the set opposite to the value YScaleType holds when the handler runs:
                    // Linear binds the MER (Log) pair with its help contexts, and Log binds the
                    // EVM pair. This is the reverse of the mapping UpdateDataParamters applies for
                    // the same stored value.
                    if (scaleType.Value.Equals(ScaleType.Linear))
                    {
                        _refValue.SelectedDataParameter =
                            _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                        _scalePerDiv.SelectedDataParameter =
                            _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                        _refValue.HelpContext = 40303;
                        _scalePerDiv.HelpContext = 40310;
                    }
                    else
                    {
                        _refValue.SelectedDataParameter =
                            _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                        _scalePerDiv.SelectedDataParameter =
                            _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                    }
                }
            }
        }

        /// <summary>
        /// These properties expose the inherited keys so code outside the panel can reach them
        /// directly.
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleRefValueButton => _refValue;

        public IActiveFunctionSoftKeyInfo YScaleDivButton => _scalePerDiv;

        public IRotarySoftKeyInfo YScaleRefPosButton => _refPosition;

        public IRotarySoftKeyInfo AutoScalingButton => _autoScaling;

        public IBranchSoftKeyInfo AttenuationButton => _attenuation;
    }

    /// <summary>
    /// Used when all the softkeys of the panel are disabled
    /// </summary>
    public class YScalePanelInfo_empty : SoftPanelInfo
    {
        /// <summary>
        /// Passes null arguments, so the help context is left as the base sets it.
        /// </summary>
        public YScalePanelInfo_empty(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// The arguments are not forwarded to the base; only element zero is read here.
        /// </summary>
        public YScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Element zero is unboxed as an int when arguments are given. A positive value becomes
            // the help context, and zero or a negative value keeps the base help context.
            if (constructorArgs != null && (int)constructorArgs[0] > 0)
            {
                HelpContext = (int)constructorArgs[0];
            }
            // The title and name are set after the optional help context.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Title = "Y Scale";
            Name = "YScalePanelInfoEmpty";
        }
    }
}
