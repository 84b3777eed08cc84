/*
 * Builds the Y-scale softkey panel for the DTMB EVM measurement by extending the amplitude Y-scale
 * panel. CreateYScaleSoftkeyInfo creates the reference value, scale-per-division, reference
 * position, auto-scaling and scale-type keys, then binds them to data-dictionary parameters chosen
 * from the "DispViewType" view and the focused window. InitializePanel2 then lays the keys out in
 * fixed slots, padding with blank keys. The key fields and _dataDictionary are inherited state
 * shared by every method here. A second class supplies an empty panel with only a title, name and
 * optional help context.
 */
namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    using System;
    using System.Resources;
    using Agilent.SA.SoftPanels.Presentation;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.FrameworkCore;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using Agilent.SA.Measurement.DTMBEvmMeasurement;
    using Agilent.SA.Presentation;

    /// <summary>
    /// Generated code for the softkey panel in the application.
    /// </summary>
    [CLSCompliant(false)]
    public class YScalePanelInfo : Agilent.SA.Measurements.AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Rotary key that switches the constellation window between MER and EVM. It is null until
        /// CreateAndInitScaleType runs, and InitializePanel2 puts a blank key in its slot while it
        /// is null.
        /// </summary>
        protected IRotarySoftKeyInfo m_YScaleType;

        /// <summary>
        /// default constructor method
        /// </summary>
        /// <param name="data"></param>
        public YScalePanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// constructor method
        /// </summary>
        /// <param name="data"></param>
        /// <param name="constructorArgs"></param>
		public YScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // Optional arguments: element 0 is treated as an EventHandler and invoked once with
            // this panel, and element 1 as an int help context. For example, {handler, 500} sets
            // HelpContext to 500, while {handler, 0} or a one-element array keeps the base value.
            if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
            {
                EventHandler handler = constructorArgs[0] as EventHandler;
                handler.Invoke(this, EventArgs.Empty);

                // Element 1 is only read when the array has a second entry, and only a positive
                // value replaces the help context.
                if (constructorArgs.Length > 1 && (int)constructorArgs[1] > 0)
                    this.HelpContext = (int)constructorArgs[1];
            }
        }

        /// <summary>
        /// Initialize routine
        /// </summary> 
        protected override void Initialize()
        {

        }

        /// <summary>
        /// The order matters: UpdateDataParamters dereferences _refValue, _scalePerDiv,
        /// _refPosition and _autoScaling, so it must run after they are created.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
			CreateAndInitRefValue();
			CreateAndInitDivValue();
			CreateAndInitRefPos();
			CreateAndInitAutoScaling();
			// add ScaleType
			CreateAndInitScaleType();
			// update based on the Measurement parameters
            UpdateDataParamters();
        }

        /// <summary>
        /// method to create and update the RefPosition Soft Key
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            // The factory is passed the current field value and its result replaces the field, so
            // the key object is set up here before its labels and elements are assigned.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = SoftpanelResources.ReferencePosition;
			// The elements appear in Top, Ctr, Bot order on the rotary key, each label mapped to
			// its YRefPosition value.
			_refPosition.AddElement("Top", YRefPosition.Top);
			_refPosition.AddElement("Ctr", YRefPosition.Center);
			_refPosition.AddElement("Bot", YRefPosition.Bottom);
        }

        /// <summary>
        /// method to create and update the ScaleType Soft Key
        /// </summary>
        private void CreateAndInitScaleType()
        {
            // The resource set is resolved from the XScalePanelInfo type, so the scale-type label
            // is read from that class's resources rather than this one's.
            ResourceManager manager = new ResourceManager(typeof(XScalePanelInfo));

            m_YScaleType = SoftKeyInfoFactory.CreateInstance(m_YScaleType);
            m_YScaleType.ButtonStyle = RotaryStyle.ExpandRetract;
            m_YScaleType.LabelText1 = manager.GetString("ScaleTypeLabelText1");
            m_YScaleType.UserEnabled = true;
			// "MER" selects the logarithmic MER-versus-subcarrier scale and "EVM" the linear
			// EVM-versus-subcarrier scale.
			m_YScaleType.AddElement("MER", ScaleType.LogMERvsSubcarr);
			m_YScaleType.AddElement("EVM", ScaleType.LinEVMvsSubcarr);
            m_YScaleType.Click = new EventHandler(this.OnYScaleTypeClick);
            // Binding to "YScaleType" ties the key's selection to that parameter, which
            // UpdateDataParamters and OnYScaleTypeClick read back to choose the ref/div
            // parameters.
            m_YScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");
            m_YScaleType.HelpContext = 31010;

			// The key is visible only when the view is IQ_EVM and the focused IQ window is
			// Constellation. For example, IQ_EVM with Spectrum in focus, or any other view, hides
			// it.
			ViewType viewType = (ViewType)Enum.ToObject(typeof(ViewType), _dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value);
			if (viewType.Equals(ViewType.IQ_EVM))
			{
				IqErrorQuadWindowTypeEnum winFocus = (IqErrorQuadWindowTypeEnum)Enum.ToObject(typeof(IqErrorQuadWindowTypeEnum), _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value);
				if (winFocus.Equals(IqErrorQuadWindowTypeEnum.Constellation))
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

		/// <summary>
        /// second method called from inside the CreateYScaleSoftKeyInfo.  This method
        /// updates the InternalPreamp and RefOffset.
        /// </summary>
        protected override void InitializePanel2()
        {            
			
            //Internal Preamp
            _internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
            // Internal preamp is a branch key that opens the InternalPreAmpPanelInfo panel when
            // activated.
            _internalPreamp.LabelText1 = SoftpanelResources.Internal;
            _internalPreamp.LabelText2 = SoftpanelResources.Preamp;
            _internalPreamp.ButtonStyle = BranchStyle.ExpandRetract;
            _internalPreamp.Enabled = true;
            _internalPreamp.KeyState = SoftKeyStates.Normal;
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;
            // Shown only when neither front-end gain nor RF input power ranging is available on
            // the instrument.
            _internalPreamp.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.InternalPreAmpPanelInfo));
            _internalPreamp.HelpContext = 3036; 

            // Y Scale Type and Reference Offset
            if (m_YScaleType != null)
                this.Add(m_YScaleType);
            else
                this.AddBlankKey();

            // Keys are added in a fixed order of six slots: scale type, reference offset,
            // microwave path control, internal preamp, reference position and auto scaling. Each
            // missing key is replaced by AddBlankKey so the later keys keep their positions.
            if (this._refOffset != null)
                this.Add(_refOffset);
            else
                this.AddBlankKey();

            //_microwavePathControl
			if (_dataDictionary.Contains("Microwave Path Control"))
            {
				// This key is created only when the dictionary holds "Microwave Path Control". Its
				// enabled and visible states both follow that parameter's Enabled flag at the time
				// the panel is built.
				IEnumParameter microwavePathControlparam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                _microwavePathControl = SoftKeyInfoFactory.CreateInstance(_microwavePathControl);
                _microwavePathControl.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MicroWavePathCtrl;
                _microwavePathControl.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.IconList;
                _microwavePathControl.Enabled = microwavePathControlparam.Enabled;
                _microwavePathControl.KeyState = SoftKeyStates.Normal;
                // The key's name is taken from the key object's own ToString result.
                _microwavePathControl.Name = _microwavePathControl.ToString();
                _microwavePathControl.Visible = microwavePathControlparam.Enabled;
                _microwavePathControl.SelectedEnumParameter = microwavePathControlparam;
                _microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.MicrowavePathControlPanelInfo));
                _microwavePathControl.HelpContext = 4027;
					
                this.Add(_microwavePathControl);
            }
            else
            {
                this.AddBlankKey();
            }

            //Internal Preamp
            this.Add(_internalPreamp);

            if (this._refPosition != null)
                this.Add(_refPosition);
            else
                this.AddBlankKey();

            if (this._autoScaling != null)
                this.Add(_autoScaling);
            else
                this.AddBlankKey();
        }

        /// <summary>
        /// method to update buttons based on the params from the DataDictionary
        /// </summary>
        protected virtual void UpdateDataParamters()
        {
            // Rebinds the four scale keys to the parameter set for the current view and focused
            // window, and sets help contexts to match; the value is cast straight to ViewType.
            ViewType activeViewTab = (ViewType)(_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value);

            switch (activeViewTab)
            {
				// Summary views have no Y axis to scale, so all four keys are hidden.
				case ViewType.FrameSummaryView:
				case ViewType.MultiCarrierSummaryView:
                    _refValue.Visible = false;
                    _scalePerDiv.Visible = false;
                    _refPosition.Visible = false;
                    _autoScaling.Visible = false;
                    break;

                // The IQ_EVM view has several windows, so the bound parameters depend on
                // "WindowFocus_IQ".
                case ViewType.IQ_EVM:
					switch ((IqErrorQuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value)
                    {
						case IqErrorQuadWindowTypeEnum.Constellation:
							// Constellation uses the MER parameters when YScaleType is
							// LogMERvsSubcarr and the EVM parameters otherwise. The EVM branch
							// sets no help contexts, so the keys keep whatever contexts they had
							// before.
							ScaleType sType = (ScaleType)(_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value);
							if (sType.Equals(ScaleType.LogMERvsSubcarr))
							{
								_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
								_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
								_refValue.HelpContext = 30904;
								_scalePerDiv.HelpContext = 30912;
							}
							else
							{
								_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
								_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
							}

							// Reference position and auto scaling are bound to the LogMER
							// parameters whichever scale type is selected.
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

							_refPosition.HelpContext = 30922;
							_autoScaling.HelpContext = 30929;
							break;

						case IqErrorQuadWindowTypeEnum.Spectrum:
							_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");
							_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum");
							
							_refValue.HelpContext = 30905;
							_scalePerDiv.HelpContext = 30913;
							_refPosition.HelpContext = 30923;
							_autoScaling.HelpContext = 30930;
							break;
						// Both frequency-response windows hide all four keys.
						case IqErrorQuadWindowTypeEnum.FrequencyResponse_Log:
						case IqErrorQuadWindowTypeEnum.FrequencyResponse_Lin:
							_refValue.Visible = false;
							_scalePerDiv.Visible = false;
							_refPosition.Visible = false;
							_autoScaling.Visible = false;
							break;

                        // For any other window the keys stay bound as they were.
                        default:
                            break; 
                    }
                    break;

				// For the channel-response view, "WindowFocus_FR" chooses between the amplitude,
				// phase and group-delay parameter sets, each with its own four help contexts.
				case ViewType.SCDP_ChannelRsp:
					switch ((ChannelFreqResponseWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value)
                    {
						case ChannelFreqResponseWindowTypeEnum.LogAMP_VsSubcarr:
							_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
							_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

							_refValue.HelpContext = 30906;
							_scalePerDiv.HelpContext = 30914;
							_refPosition.HelpContext = 30924;
							_autoScaling.HelpContext = 30931;
							break;

						case ChannelFreqResponseWindowTypeEnum.LinPhase_VsSubcarr:
							_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
							_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

							_refValue.HelpContext = 30907;
							_scalePerDiv.HelpContext = 30915;
							_refPosition.HelpContext = 30925;
							_autoScaling.HelpContext = 30932;
							break;

						case ChannelFreqResponseWindowTypeEnum.LinGD_VsSubcarr:
							_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
							_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

							_refValue.HelpContext = 30908;
							_scalePerDiv.HelpContext = 30916;
							_refPosition.HelpContext = 30926;
							_autoScaling.HelpContext = 30933;
							break;

                        default:
                            break;
                    }
                    break;

				// The timing view has one window, so it binds the amplitude-versus-time set
				// without checking window focus.
				case ViewType.SCDP_Timing:
					_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
					_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
					_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
					_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

					_refValue.HelpContext = 30909;
					_scalePerDiv.HelpContext = 30917;
					_refPosition.HelpContext = 30927;
					_autoScaling.HelpContext = 30934;
					break;

                // In the spectral-flatness view, the amplitude window reuses exactly the
                // LogAMPVsSubcarr parameters and help contexts of the channel-response amplitude
                // window. The summary window hides the keys.
                case ViewType.SCDP_SpecFlatness:
					switch ((SpectralFlatnessWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_SF").Value)
					{
						case SpectralFlatnessWindowTypeEnum.LogAMP_VsSubcarr:
							_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
							_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
							
							_refValue.HelpContext = 30906;
							_scalePerDiv.HelpContext = 30914;
							_refPosition.HelpContext = 30924;
							_autoScaling.HelpContext = 30931;
							break;

						case SpectralFlatnessWindowTypeEnum.SpectralFlatness_Summary:
							_refValue.Visible = false;
							_scalePerDiv.Visible = false;
							_refPosition.Visible = false;
							_autoScaling.Visible = false;
							break;

						default:
							break;
					}
                    break;

                // Views not listed leave the keys bound as they were.
                default:
                    break;
            }
        }

        /// <summary>
        /// Click handler for the scale-type key, acting only on IQ_EVM with Constellation in focus.
        /// Its mapping is the reverse of UpdateDataParamters: when "YScaleType" currently reads
        /// LinEVMvsSubcarr it binds the MER ref/div parameters, otherwise the EVM ones. Reference
        /// position and auto scaling are left untouched.
        /// </summary>
        protected void OnYScaleTypeClick(object sender, EventArgs e)
        {
			ViewType activeViewTab = (ViewType)(_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value);

			if (activeViewTab.Equals(ViewType.IQ_EVM))
			{
				IqErrorQuadWindowTypeEnum winFocus = (IqErrorQuadWindowTypeEnum)Enum.ToObject(typeof(IqErrorQuadWindowTypeEnum), _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value);
				if (winFocus.Equals(IqErrorQuadWindowTypeEnum.Constellation))
                {
					ScaleType sType = (ScaleType)(_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value);
                    if (sType.Equals(ScaleType.LinEVMvsSubcarr))
					{
						_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
						_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
						_refValue.HelpContext = 30904;
						_scalePerDiv.HelpContext = 30912;
					}
					else
					{
						_refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
						_scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
					}
                }
			}
        }

        /// <summary>
        /// Y Scale Ref soft key button
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleRefValueButton
        {
            // Returns whatever the inherited _refValue field holds at the time of the call; the
            // same holds for the three accessors below.
            get { return this._refValue; }
        }


        /// <summary>
        /// Y Scale Div soft key button
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleDivButton
        {
            get { return this._scalePerDiv; }
        }


        /// <summary>
        /// Y Scale Ref Position soft key button
        /// </summary>
        public IRotarySoftKeyInfo YScaleRefPosButton
        {
            get { return this._refPosition; }
        }


        /// <summary>
        /// Y Scale Auto Scaling soft key button
        /// </summary>
        public IRotarySoftKeyInfo AutoScalingButton
        {
            get { return this._autoScaling; }
        }
    }

    /// <summary>
    /// Creates an empty SoftPanel with nothing in the panel.
    /// </summary>
    public class YScalePanelInfo_empty : SoftPanelInfo
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="data"></param>
        public YScalePanelInfo_empty(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="constructorArgs"></param>
        public YScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Only element 0 is read here, unboxed as an int help context and applied when
            // positive; for example {300} sets HelpContext to 300.
            if (constructorArgs != null && (int)constructorArgs[0] > 0)
                this.HelpContext = (int)constructorArgs[0];
            // The title and name are set after the help context, and the panel gets no keys.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Title = "Y Scale";
            this.Name = "YScalePanelInfoEmpty";
        }
    }
}
