/*
 * Builds the Y Scale softkey menu for the CMMB EVM measurement. It points the reference value,
 * scale per division, reference position and auto scaling keys at the data-dictionary parameters
 * that match the displayed view and focused window. CreateYScaleSoftkeyInfo creates the keys and
 * then calls UpdateDataParamters, which reads DispViewType and the window-focus parameter for that
 * view, then either hides the four keys or binds them to a view-specific parameter set. A MER/EVM
 * scale-type key is shown only for the MER vs subcarrier window of the QAM IQ view, and it swaps
 * the reference value and scale pair through OnYScaleTypeClick. InitializePanel2 lays out the
 * second page in fixed slots and pads missing keys with blanks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	/// <summary>
	/// Represents Y Scale Panel of the FormMeas Application
	/// </summary>
	public class YScalePanelInfo : AmplitudeYScalePanelInfo
	{
        /// <summary>
        /// YScale type button softkey info
        /// </summary>
        protected IRotarySoftKeyInfo m_YScaleType;

        #region << Constructors >>

        /// <summary>
        /// Creates the Y Scale PanelInfo
        /// </summary>
        public YScalePanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// Creates the Y Scale PanelInfo
        /// </summary>
        /// <param name="constructorArgs">object[] array of adjustments in the constructor</param>
        public YScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            :base(data, constructorArgs)
        {
            // constructorArgs[0]= event handler invoked with this panel
			// constructorArgs[1]= help context ID
           if (constructorArgs != null && constructorArgs.Length > 0)
            {
                // The handler in element 0 is invoked synchronously after the base constructor has
                // run, so it sees a constructed panel. The help context in element 1 is read only
                // inside this branch, so it is ignored whenever element 0 is null.
                if (constructorArgs[0] != null)
                {
                    EventHandler p = constructorArgs[0] as EventHandler;
                    p(this, EventArgs.Empty);
                    // Only a positive help context is applied; zero or a negative value leaves the
                    // panel's current help context untouched.
                    if (constructorArgs.Length > 1 && (int)constructorArgs[1] > 0)
                    {
                        this.HelpContext = (int)constructorArgs[1];
                    }
                }
            }
        }

        #endregion

        #region << Initialization >>


        /// <summary>
        /// The body is empty and base.Initialize is not called, so no base initialization runs
        /// through this hook for this panel.
        /// </summary>
        protected override void Initialize()
        {
        }

        #region << Create and Initialize Softkeys >>
        /// <summary>
        /// The creators run before UpdateDataParamters because that method dereferences the
        /// reference value, scale per division, reference position and auto scaling keys without
        /// null checks. Any of them left uncreated would make it throw.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {

            this.CreateAndInitRefValue();
            this.CreateAndInitDivValue();
            this.CreateAndInitRefPos();
            this.CreateAndInitAutoScaling();
            this.CreateAndInitScaleType();

            this.UpdateDataParamters();//Just keeping it, to update the refvalue, scale\div value on each view change
        }

        /// <summary>
        /// The three choices are Top, Ctr and Bot, and no parameter is bound here.
        /// UpdateDataParamters later sets SelectedEnumParameter to the reference-position parameter
        /// of the current view.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = ResourceCatalog.SoftpanelResources.ReferencePosition;
            _refPosition.AddElement("Top", YRefPosition.Top);
            _refPosition.AddElement("Ctr", YRefPosition.Ctr);
            _refPosition.AddElement("Bot", YRefPosition.Bot);
        }
       
        /// <summary>
        /// Creates the MER/EVM rotary key, binds it to the YScaleType parameter and routes its
        /// clicks to OnYScaleTypeClick so the reference value and scale pair can be swapped.
        /// </summary>
        private void CreateAndInitScaleType()
        {
            m_YScaleType = SoftKeyInfoFactory.CreateInstance(m_YScaleType);
            m_YScaleType.ButtonStyle = RotaryStyle.YScaleType;
            m_YScaleType.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ScaleType;
            m_YScaleType.UserEnabled = true;
            // MER and EVM are the only two elements, added in that order.
            m_YScaleType.AddElement("MER", ScaleType.MER);
            m_YScaleType.AddElement("EVM", ScaleType.EVM);
            m_YScaleType.Click = new EventHandler(OnYScaleTypeClick);
            m_YScaleType.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YScaleType");
            m_YScaleType.HelpContext = 40216;

            // The key is visible only when DispViewType is QAMIQ and WindowFocus_IQ is
            // MERVsSubcarrier; every other combination hides it. For example, a QAMIQ view focused
            // on Constellation reaches the inner else. Nothing else in this class changes this
            // key's Visible, so its visibility is decided each time the softkeys are created.
            if (((ViewType)this._dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value).Equals(ViewType.QAMIQ))
            {
                if (((QuadWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value).Equals(QuadWindowTypeEnum.MERVsSubcarrier))
                {
                    m_YScaleType.Visible = true;
                }

                else
                {
                    m_YScaleType.Visible = false;
                }
            }
            else
            {
                m_YScaleType.Visible = false;
            }
                
           
        }
       
        #endregion << Create and Initialize Softkeys >>

        /// <summary>
        /// initializes the second page of the softkey menu
        /// </summary>
         protected override void InitializePanel2()
        {

            // INTERNAL PREAMP SOFTKEY
            _internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
            _internalPreamp.LabelText1 = ResourceCatalog.SoftpanelResources.Internal;
            _internalPreamp.LabelText2 = ResourceCatalog.SoftpanelResources.Preamp;
            _internalPreamp.ButtonStyle = BranchStyle.BlueWhite;
            _internalPreamp.Enabled = true;
            _internalPreamp.KeyState = SoftKeyStates.UnavailableSoftkey;  
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;
            // The preamp key is hidden whenever front-end gain or RF input power ranging is
            // available, and it shows only when both are absent.
            _internalPreamp.Visible = !(IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
            _internalPreamp.HelpContext = 3036;

            // Keys are added in a fixed order: scale type, reference offset, microwave path
            // control, internal preamp, reference position and auto scaling. A missing key is
            // replaced by a blank key so the keys after it keep their positions.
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

            // The microwave path key exists only when the dictionary holds that parameter. Its
            // Enabled and Visible copy the parameter's Enabled flag at this moment, so a disabled
            // parameter gives a hidden key.
            if (_dataDictionary.Contains("Microwave Path Control"))
            {
                IEnumParameter microwavePathControl = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                _microwavePathControl = SoftKeyInfoFactory.CreateInstance(_microwavePathControl);
                _microwavePathControl.LabelText1 = ResourceCatalog.SoftpanelResources.MicroWavePathCtrl;
                _microwavePathControl.ButtonStyle = OneOfNBranchStyle.YellowBlack;
                _microwavePathControl.Enabled = microwavePathControl.Enabled;
                _microwavePathControl.KeyState = SoftKeyStates.UnavailableSoftkey;
                // The key's name comes from its own ToString rather than a fixed literal like the
                // preamp key's.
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

            // The preamp key is added unconditionally, whether it is visible or not.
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

        #endregion << Initialzation >>

        #region << Misc >>       
        protected virtual void UpdateDataParamters()
        {
            ViewType view = (ViewType)this._dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
            switch (view)
            {
                #region << view selection >>
                case ViewType.FFTSpectrum:
                case ViewType.ShoulderAttenuation:
                case ViewType.ResultSummary:
                    {
                        // Hiding changes only Visible, so the keys keep whatever parameters they
                        // were bound to before.
                        _refValue.Visible = false;
                        _scalePerDiv.Visible = false;
                        _refPosition.Visible = false;
                        _autoScaling.Visible = false;
                    }
                break;

                case ViewType.QAMIQ:
                    {
                        // QAMIQ looks at WindowFocus_IQ. Constellation, EyeDiagram, MERVsTime,
                        // BitError and any unlisted value keep the previous bindings.
                        QuadWindowTypeEnum IQEVMdisplaytype = (QuadWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;
                        switch (IQEVMdisplaytype)
                        {
                            #region << QuadWindowTypeEnum.MERVsSubcarrier >>
                            case QuadWindowTypeEnum.FullScreenI:
                            case QuadWindowTypeEnum.FullScreenQ:
                                {
                                    _refValue.Visible = false;
                                    _scalePerDiv.Visible = false;
                                    _refPosition.Visible = false;
                                    _autoScaling.Visible = false;                                   
                                }
                            break;

                            case QuadWindowTypeEnum.MERVsSubcarrier:
                            {

                                // The reference value and scale pair follows YScaleType. MER
                                // selects the log MER parameters with help contexts 40103 and
                                // 40110, and any other value selects the linear EVM parameters.
                                // The EVM branch sets no help context, so those two keys keep
                                // their earlier help IDs.
                                if (((ScaleType)this._dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.MER))
                                {
                                    _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                    _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                                    _refValue.HelpContext = 40103;
                                    _scalePerDiv.HelpContext = 40110;
                                }

                                else
                                {
                                    _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                    _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                                }

                                // Reference position and auto scaling are bound to the LogMER
                                // parameters for both scale types, so switching between MER and
                                // EVM does not change them.
                                _refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");                                
                                _autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");
                                _refPosition.HelpContext = 40119;
                                _autoScaling.HelpContext = 40125;
                             }
                            break;

                            case QuadWindowTypeEnum.Constellation:
                            case QuadWindowTypeEnum.EyeDiagram:
                            case QuadWindowTypeEnum.MERVsTime:
                            case QuadWindowTypeEnum.BitError:
                            default:
                            break;
                            #endregion << QuadWindowTypeEnum.MERVsSubcarrier >>
                        }                       

                    }
                break;
                
                case ViewType.FreqResponse:
                    {
                        // Each frequency-response window has its own parameter family. For
                        // example, WindowFocus_FR set to PhaseVsSubcarrier binds
                        // YRefValueLinPhaseVsSubcarr with help context 40105. Window values other
                        // than the three listed fall to default and change nothing.
                        ChannelFreqResponseWindowTypeEnum IQEVMdisplaytype = (ChannelFreqResponseWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value;
                        switch (IQEVMdisplaytype)
                        {

                            case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarrier:
                                {
                                    // This AMP vs subcarrier parameter set and its help IDs 40104,
                                    // 40111, 40120 and 40126 are the same ones the spectral
                                    // flatness amplitude window binds, so both views edit one
                                    // shared scale.
                                    _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                    _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                    _refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");                                    
                                    _autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");                                   
                                    _refValue.HelpContext = 40104;
                                    _scalePerDiv.HelpContext = 40111;
                                    _refPosition.HelpContext = 40120;
                                    _autoScaling.HelpContext = 40126;
                

                                }
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarrier:

                                {
                                    _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                                    _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                                    _refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                                    _autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
                                    _refValue.HelpContext = 40105;
                                    _scalePerDiv.HelpContext = 40112;
                                    _refPosition.HelpContext = 40121;
                                    _autoScaling.HelpContext = 40127;
                                }

                                break;
                            case ChannelFreqResponseWindowTypeEnum.GDVsSubcarrier:

                                {
                                    _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                                    _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                                    _refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                                    _autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                                    _refValue.HelpContext = 40106;
                                    _scalePerDiv.HelpContext = 40113;
                                    _refPosition.HelpContext = 40122;
                                    _autoScaling.HelpContext = 40128;
                                }
                                break;
                            default:
                            break;                       

                    }                  

                }
                break;

                case ViewType.ScalarMeas:

                    {
                        {
                            // Scalar measurement reads no window focus and always binds the AMP vs
                            // time parameter set.
                            _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                            _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                            _refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                            _autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
                            _refValue.HelpContext = 40107;
                            _scalePerDiv.HelpContext = 40114;
                            _refPosition.HelpContext = 40123;
                            _autoScaling.HelpContext = 40129;

                        }
                    }
                    break;

                    case ViewType.SpecFlatness:
                    {
                        // Spectral flatness reads WindowFocus_SF. The amplitude window binds the
                        // shared AMP vs subcarrier set, the text block hides the four keys, and
                        // any other value changes nothing.
                        SpectralFlatnessWindowTypeEnum IQEVMdisplaytype = (SpectralFlatnessWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_SF").Value;
                        switch (IQEVMdisplaytype)
                        {

                            case SpectralFlatnessWindowTypeEnum.AmpVsSubcarrier:
                                {
                                    _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                    _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                    _refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                                    _autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
                                    _refValue.HelpContext = 40104;
                                    _scalePerDiv.HelpContext = 40111;
                                    _refPosition.HelpContext = 40120;
                                    _autoScaling.HelpContext = 40126;


                                }
                            break;

                            case SpectralFlatnessWindowTypeEnum.TextBlock:
                                {
                                    _refValue.Visible = false;
                                    _scalePerDiv.Visible = false;
                                    _refPosition.Visible = false;
                                    _autoScaling.Visible = false;
                                }
                            break;
                            default:
                            break;

                        }

                    }
                    break;
                #endregion << view selection >>
            }

        }
      
        /// <summary>
        /// Handle YScaleType button event
        /// </summary>
        protected void OnYScaleTypeClick(object sender, EventArgs e)
        {
            
            // Acts only in the QAMIQ view with MERVsSubcarrier focus and does nothing in any other
            // view or window. Its mapping is the opposite of UpdateDataParamters: a stored
            // YScaleType of EVM binds the MER parameters with help contexts 40103 and 40110, and
            // any other value binds the EVM parameters. Reference position and auto scaling are
            // left as they are.
            if (((ViewType)this._dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value).Equals(ViewType.QAMIQ))
            {
                if (((QuadWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value).Equals(QuadWindowTypeEnum.MERVsSubcarrier))
                {
                    if (((ScaleType)this._dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.EVM))
                    {
                        _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                        _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                        _refValue.HelpContext = 40103;
                        _scalePerDiv.HelpContext = 40110;
                    }

                    else
                    {
                        _refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                        _scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                    }
                }

            }


        }
   

        #endregion << Misc >>

        #region << Properties >>
        
        /// <summary>
        /// public Property to return the button softkey info    
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleRefValueButton
        {
            // These properties hand out the base-class key objects as they currently stand, which
            // are the same instances that UpdateDataParamters and OnYScaleTypeClick rebind.
            get { return _refValue; }
        }

        /// <summary>
        /// public Property to return the button softkey info    
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleDivButton
        {
            get { return _scalePerDiv; }
        }

        /// <summary>
        /// public Property to return the button softkey info    
        /// </summary>
        public IRotarySoftKeyInfo YScaleRefPosButton
        {
            get { return _refPosition; }
        }

        /// <summary>
        /// public Property to return the button softkey info    
        /// </summary>
        public IRotarySoftKeyInfo AutoScalingButton
        {
            get { return _autoScaling; }
        }

        /// <summary>
        /// public Property to return the branch softkey info    
        /// </summary>
        public IBranchSoftKeyInfo AttenuationButton
        {
            get { return _attenuation; }
        }

        #endregion << Properties >>
    }
}
