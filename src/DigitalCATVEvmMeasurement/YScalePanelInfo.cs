/*
 * Builds the Y-axis scaling soft panel for the measurement and points its reference value,
 * scale-per-division, reference position and auto-scaling keys at different data-dictionary
 * parameters, depending on the "ViewSwitch" view and, for quad or frequency-response views, the
 * focused window. CreateYScaleSoftkeyInfo creates the keys and then calls UpdateDataParamters to
 * bind them and set their visibility. InitializePanel2 then lays the keys out in fixed slots. In
 * the quad view's Qerror window, a MER/EVM scale-type key is shown. Changing the type through that
 * key's click or through the YScaleType parameter's AfterValueChanged event switches the reference
 * and division keys between the Mer and Evm parameters. All methods share the inherited key fields
 * and _dataDictionary.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using MeasPresentation;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// Subclass of the amplitude Y-scale panel that replaces key creation and layout with
    /// measurement-specific bindings.
    /// </summary>
    public class YScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Rotary key that selects MER or EVM. It stays null until CreateAndInitScaleType runs, and
        /// InitializePanel2 puts a blank key in its slot while it is null.
        /// </summary>
        protected IRotarySoftKeyInfo _yScaleType;
        /// <summary>
        /// Looked up once in the constructor. It stays null when the dictionary has no "YScaleType"
        /// entry, in which case ConnectEvents and DisconnectEvents skip the subscription.
        /// </summary>
        private IEnumParameter m_yScaleType;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the YScalePanelInfo class.
        /// </summary>
        /// <param name="data">Interface to access data.</param>
        /// 
        public YScalePanelInfo(IDataDictionary data)
            :this(data, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the YScalePanelInfo class.
        /// </summary>
        /// <param name="data">Interface to access data.</param>
        /// <param name="constructorArgs">Object containing constructor arguments. 
        /// 1st object is usually the "This" parameter, more depending on the context. 
        /// The "This" parameter should be first test object and then call the 
        /// method passed in. If null then you can't do anything with the SoftPanelInfo.</param>
        public YScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // The first argument must be non-null before it is cast and invoked. The help context
            // is taken from the fourth argument only when there are more than three arguments and
            // that value is positive. For example, with four arguments and a fourth value of 5,
            // HelpContext becomes 5; with 0, the inherited help context is kept.
            if ((constructorArgs != null) && (constructorArgs.Length > 0) &&
                (constructorArgs[0] != null))
            {
                // The first argument is treated as a callback and invoked with this panel as the
                // sender.
                EventHandler increaseHelpTextMethod = constructorArgs[0] as EventHandler;
                increaseHelpTextMethod(this, EventArgs.Empty);
                if (constructorArgs.Length > 3 && ((int)constructorArgs[3]) > 0)
                    this.HelpContext = (int)constructorArgs[3];
            }

            // Contains is checked first, so a dictionary without the entry leaves the field null
            // rather than calling SafeGet.
            if (_dataDictionary.Contains("YScaleType"))
                m_yScaleType = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");
        }

        /// <summary>
        /// The base subscriptions are made first, then the handler that rebinds keys when the scale
        /// type changes.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (m_yScaleType != null)
            {
                m_yScaleType.AfterValueChanged += new EventHandler(m_yScaleType_ValueChanged);
            }

        }

        /// <summary>
        /// Disconnects all events in this panel.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_yScaleType != null)
            {
                // A new delegate built from the same instance and method compares equal to the one
                // added in ConnectEvents, so this removes that subscription.
                m_yScaleType.AfterValueChanged -= new EventHandler(m_yScaleType_ValueChanged);
            }

        }
        #endregion Constructors

          /// <summary>
        /// Soft keys are created in CreateYScaleSoftkeyInfo.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// The keys must be created before UpdateDataParamters runs, because it writes parameters
        /// and help contexts into _refValue, _scalePerDiv, _refPosition and _autoScaling and sets
        /// their visibility through KeyVisible.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
            CreateAndInitScaleType();

            UpdateDataParamters();
        }

        protected override void CreateAndInitRefPos()
        {

            // The current field is passed to the factory and the result is stored back before
            // labels and elements are set on it.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = ResourceCatalog.SoftpanelResources.ReferencePosition;
            // Each element pairs a short label with the YRefPosition value the rotary key selects.
            _refPosition.AddElement("Top", YRefPosition.Top);
            _refPosition.AddElement("Ctr", YRefPosition.Center);
            _refPosition.AddElement("Bot", YRefPosition.Bottom);
 
        }
        /// <summary>
        /// Creates the MER/EVM key. It is visible only when ViewSwitch is Quad and
        /// QuadViewFocusWindow is Qerror; every other combination falls through to the final hide.
        /// </summary>
        protected void CreateAndInitScaleType()
        {
            _yScaleType = SoftKeyInfoFactory.CreateInstance(_yScaleType);
            _yScaleType.ButtonStyle = RotaryStyle.SelectOnly;
            _yScaleType.LabelText1 = ResourceCatalog.SoftpanelResources.ScaleType;
            _yScaleType.UserEnabled = true;
            _yScaleType.AddElement("MER", YScaleType.Mer);
            _yScaleType.AddElement("EVM", YScaleType.Evm);
            // A click rebinds the reference and division keys to the parameters for the chosen
            // type, and the rotary key itself is bound to the YScaleType parameter.
            _yScaleType.Click = OnYScaleTypeClick;
            _yScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");
            _yScaleType.HelpContext = 41827;

            IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            if (((ViewType)viewType.Value).Equals(ViewType.Quad))
            {
                IEnumParameter quadViewType = _dataDictionary.SafeGet<IEnumParameter>("QuadViewFocusWindow");

                if (((IqErrorQuadWindowTypeEnum)quadViewType.Value).Equals(IqErrorQuadWindowTypeEnum.Qerror))
                {
                    _yScaleType.Visible = true;
                    // Returning here skips the hide at the end of the method.
                    return;
                }
            }

            _yScaleType.Visible = false;
        }

        /// <summary>
        /// Adds keys in a fixed order: scale type, reference offset, microwave path control,
        /// internal preamp, reference position, auto scaling. Each missing key is replaced by a
        /// blank key, so the remaining keys keep their slots.
        /// </summary>
        protected override void InitializePanel2()
        {
            #region internal preamp
            _internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
            _internalPreamp.LabelText1 = ResourceCatalog.SoftpanelResources.Internal;
            _internalPreamp.LabelText2 = ResourceCatalog.SoftpanelResources.Preamp;
            _internalPreamp.ButtonStyle = BranchStyle.Deep;
            _internalPreamp.Enabled = true;
            _internalPreamp.KeyState = SoftKeyStates.Normal;
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;
            // The preamp key is shown only when neither front-end gain nor RF input power ranging
            // is available.
            _internalPreamp.Visible = ((!IoUtils.FeGainAvailable()) && 
                                        (!IoUtils.RFInputPowerRangingAvailable));
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
            _internalPreamp.HelpContext = 3036;
            #endregion internal preamp

            // scale type
            if (null != _yScaleType)
                this.Add(_yScaleType);
            else
                this.AddBlankKey();

            // reference offset
            if (null != _refOffset)
                this.Add(_refOffset);
            else
                this.AddBlankKey();

            // microwave path control
            if (_dataDictionary.Contains("Microwave Path Control"))
            {
                // The key's Enabled and Visible states are copied from the parameter's Enabled
                // state at build time. They are not updated later in this class.
                IEnumParameter enumParLocal = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                _microwavePathControl = SoftKeyInfoFactory.CreateInstance(_microwavePathControl);
                _microwavePathControl.LabelText1 = ResourceCatalog.SoftpanelResources.MicroWavePathCtrl;
                _microwavePathControl.ButtonStyle = OneOfNBranchStyle.Two;
                _microwavePathControl.Enabled = enumParLocal.Enabled;
                _microwavePathControl.KeyState = SoftKeyStates.Normal;
                _microwavePathControl.Name = _microwavePathControl.ToString();
                _microwavePathControl.Visible = enumParLocal.Enabled;
                _microwavePathControl.SelectedEnumParameter = enumParLocal;
                _microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
                _microwavePathControl.HelpContext = 4027;
                this.Add(_microwavePathControl);
            }
            else
            {
                // A blank key holds the third slot so the internal preamp and the keys after it do
                // not shift.
                this.AddBlankKey();
            }

            //internal preamp
            this.Add(_internalPreamp);

            // reference position
            if (null != _refPosition)
                this.Add(_refPosition);
            else
                this.AddBlankKey();

            // auto scaling
            if (null != _autoScaling)
                this.Add(_autoScaling);
            else
                this.AddBlankKey();
        }

        /// <summary>
        /// Updates parameters used by this panel based on current meaurements state.
        /// </summary>
        protected virtual void UpdateDataParamters()
        {
            IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            // Chooses the parameter set by view. MainspectraView, MeasurementSetup and TabularView
            // only hide the keys, and any view without a case leaves both bindings and visibility
            // as they were.
            switch ((ViewType)viewType.Value)
            {
                case ViewType.MainspectraView:
                    KeyVisible(false);
                    break;
                case ViewType.Quad:
                    // In the quad view, the focused window decides the binding. Qerror, Qmag and
                    // Qphase each use their own family of parameter names, and Constellation hides
                    // the keys.
                    IEnumParameter quadViewType = _dataDictionary.SafeGet<IEnumParameter>("QuadViewFocusWindow");
                    
                    switch ((IqErrorQuadWindowTypeEnum)quadViewType.Value)
                    {
                        case IqErrorQuadWindowTypeEnum.Qerror:
                            // In Qerror, the reference and division keys follow YScaleType: Mer
                            // selects the Mer parameters and any other value selects the Evm ones.
                            // In both branches the reference position and auto-scaling keys bind
                            // the Evm parameters.
                            if (((YScaleType)(_dataDictionary.SafeGet<IEnumParameter>("YScaleType")).Value).Equals(YScaleType.Mer))
                            {
                                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefMer");
                                _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivMer"); 
                                _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
                                // In MER mode the reference and division keys get help context 0,
                                // while the reference position and auto-scaling keys keep the same
                                // ids as in EVM mode.
                                _refValue.HelpContext = 0;
                                _scalePerDiv.HelpContext = 0;
                                _refPosition.HelpContext = 41723;
                                _autoScaling.HelpContext = 41731;
                            }
                            else
                            {
                                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
                                _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
                                _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
                                _refValue.HelpContext = 41704;
                                _scalePerDiv.HelpContext = 41713;
                                _refPosition.HelpContext = 41723;
                                _autoScaling.HelpContext = 41731;
                            }
                            
                            KeyVisible(true);
                            break;
                        case IqErrorQuadWindowTypeEnum.Qmag:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
                            _refValue.HelpContext = 41702;
                            _scalePerDiv.HelpContext = 41711;
                            _refPosition.HelpContext = 41721;
                            _autoScaling.HelpContext = 41729;
                            KeyVisible(true);
                            break;
                        case IqErrorQuadWindowTypeEnum.Qphase:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
                            _refValue.HelpContext = 41703;
                            _scalePerDiv.HelpContext = 41712;
                            _refPosition.HelpContext = 41722;
                            _autoScaling.HelpContext = 41730;
                            KeyVisible(true);
                            break;
                        // Constellation hides the keys. A quad window value with no case changes
                        // nothing.
                        case IqErrorQuadWindowTypeEnum.Constellation:
                            KeyVisible(false);
                            break;
                    }
                    break;
                case ViewType.congFreqRespSingleTrace:
                    // The single-trace frequency-response view reads its own focus-window
                    // parameter to pick among three parameter families.
                    IEnumParameter freqRepViewType = _dataDictionary.SafeGet<IEnumParameter>("FreqResponseViewFocusWindow");
                    switch ((ChannelFreqResponseWindowTypeEnum)freqRepViewType.Value)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmpVsFreq:
                            // Amplitude versus frequency binds relative-amplitude parameters,
                            // while the phase and group-delay windows bind plain double
                            // parameters.
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAmpVsFreq");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosAmpVsFreq");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoAmpVsFreq");
                            _refValue.HelpContext = 41705;
                            _scalePerDiv.HelpContext = 41714;
                            _refPosition.HelpContext = 41724;
                            _autoScaling.HelpContext = 41732;
                            KeyVisible(true);
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");
                            _refValue.HelpContext = 41706;
                            _scalePerDiv.HelpContext = 41715;
                            _refPosition.HelpContext = 41725;
                            _autoScaling.HelpContext = 41733;
                            KeyVisible(true);
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelayVsFreq:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefGroupDelayVsFreq");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivGroupDelayVsFreq");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosGroupDelayVsFreq");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoGroupDelayVsFreq");
                            _refValue.HelpContext = 41707;
                            _scalePerDiv.HelpContext = 41716; 
                            _refPosition.HelpContext = 41726;
                            _autoScaling.HelpContext = 41734;
                            KeyVisible(true);
                            break;
                    }
                    break;
                case ViewType.congCirAmpVsTime:
                    // The CIR amplitude view has a single window, so it binds directly without
                    // reading a focus-window parameter.
                    _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleRefCIRAmpVsTime");
                    _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCIRAmpVsTime");
                    _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCIRAmpVsTime");
                    _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");

                    _refValue.HelpContext = 41708;
                    _scalePerDiv.HelpContext = 41717;
                    _refPosition.HelpContext = 41727;
                    _autoScaling.HelpContext = 41735;
                    KeyVisible(true);
                    break;
                case ViewType.MeasurementSetup:
                    KeyVisible(false);
                    break;
                case ViewType.TabularView:
                    KeyVisible(false);
                    break;
            }
        }

        /// <summary>
        /// Sets Visible and Enabled together on all four keys. Only the reference value and
        /// division keys also have their KeyState reset to Normal.
        /// </summary>
        void KeyVisible(bool isVisible)
        {
            _refValue.Visible = isVisible;
            _refValue.Enabled = isVisible;
            _refValue.KeyState = SoftKeyStates.Normal;

            _scalePerDiv.Visible = isVisible;
            _scalePerDiv.Enabled = isVisible;
            _scalePerDiv.KeyState = SoftKeyStates.Normal;

            _refPosition.Visible = isVisible;
            _refPosition.Enabled = isVisible;

            _autoScaling.Visible = isVisible;
            _autoScaling.Enabled = isVisible;
        }

        /// <summary>
        /// Acts only when ViewSwitch is Quad and the Qerror window has focus; other views ignore a
        /// scale-type change. It first runs UpdateDataParamters, then sets the reference and
        /// division bindings and help contexts from m_yScaleType's value, and makes the reference
        /// value key the panel's ActiveFunction.
        /// </summary>
        void m_yScaleType_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            if (((ViewType)viewType.Value).Equals(ViewType.Quad))
            {
                IEnumParameter quadViewType = _dataDictionary.SafeGet<IEnumParameter>("QuadViewFocusWindow");

                if (((IqErrorQuadWindowTypeEnum)quadViewType.Value).Equals(IqErrorQuadWindowTypeEnum.Qerror))
                {
                    // Evm selects the Evm parameters; any other value takes the Mer branch.
                    if (((YScaleType)m_yScaleType.Value).Equals(YScaleType.Evm))
                    {
                        UpdateDataParamters();
                        _refValue.SelectedDataParameter = _dataDictionary["YScaleRefEvm"] as IDoubleParameter;
                        _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivEvm"] as IDoubleParameter;
                        _refValue.HelpContext = 41704; 
                        _scalePerDiv.HelpContext = 41713;
  
                        if (_refValue != null)
                        {
                            this.ActiveFunction = _refValue;
                        }
                    }
                    else
                    {
                        UpdateDataParamters();
                        _refValue.SelectedDataParameter = _dataDictionary["YScaleRefMer"] as IDoubleParameter;
                        _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivMer"] as IDoubleParameter;
                        _refValue.HelpContext = 0;
                        _scalePerDiv.HelpContext = 0;
                        if (_refValue != null)
                        {
                            this.ActiveFunction = _refValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same Qerror rebinding as the AfterValueChanged handler, but reads the type
        /// through the dictionary. It does not call UpdateDataParamters or change ActiveFunction.
        /// </summary>
        protected void OnYScaleTypeClick(object sender, EventArgs e)
        {
            IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            if (((ViewType)viewType.Value).Equals(ViewType.Quad))
            {
                IEnumParameter quadViewType = _dataDictionary.SafeGet<IEnumParameter>("QuadViewFocusWindow");

                if (((IqErrorQuadWindowTypeEnum)quadViewType.Value).Equals(IqErrorQuadWindowTypeEnum.Qerror))
                {
                    // Evm selects the Evm reference and division parameters with their help
                    // contexts; any other value selects the Mer parameters with help context 0.
                    if (((YScaleType)(_dataDictionary.SafeGet<IEnumParameter>("YScaleType")).Value).Equals(YScaleType.Evm))
                    {
                        _refValue.SelectedDataParameter = _dataDictionary["YScaleRefEvm"] as IDoubleParameter;
                        _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivEvm"] as IDoubleParameter;
                        _refValue.HelpContext = 41704;
                        _scalePerDiv.HelpContext = 41713;
                    }
                    else
                    {
                        _refValue.SelectedDataParameter = _dataDictionary["YScaleRefMer"] as IDoubleParameter;
                        _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivMer"] as IDoubleParameter;
                        _refValue.HelpContext = 0;
                        _scalePerDiv.HelpContext = 0;
                    }
                }
            }
        }

        #region Public Properties
        /// <summary>
        /// These properties return the inherited key fields directly, so callers get the key object
        /// the panel holds at the time of the call, including any later rebinding of its parameter.
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleRefValueButton
        {
            get { return _refValue; }
        }

        public IActiveFunctionSoftKeyInfo YScaleDivButton
        {
            get { return _scalePerDiv; }
        }

        public IRotarySoftKeyInfo YScaleRefPosButton
        {
            get { return _refPosition; }
        }

        public IRotarySoftKeyInfo AutoScalingButton
        {
            get { return _autoScaling; }
        }

        public IBranchSoftKeyInfo AttenuationButton
        {
            get { return _attenuation; }
        }
        #endregion Public Properties

    }


}
