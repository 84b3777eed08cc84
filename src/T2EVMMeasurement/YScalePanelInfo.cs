/*
 * Builds the Y-scale soft panel for the T2EVM measurement and keeps its keys bound to the data
 * parameters of the trace in focus. CreateYScaleSoftkeyInfo creates the reference value, scale per
 * division, reference position, auto-scaling and scale-type keys. It then binds them by reading
 * DispViewType and that view's window-focus parameter from the shared data dictionary.
 * InitializePanel2 lays keys into fixed slots and fills any absent key with a blank, so later keys
 * keep their positions. Clicking the scale-type key rebinds the reference and division keys. A
 * second, title-only panel serves measurements with nothing to scale.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Core.SCPI;
using Agilent.SA.CoreUtils.Ccl.Api.UI.Scpi;
using Agilent.SA.CoreUtils.EnumMap;
using Agilent.SA.CoreUtils.EventHandlers;
using Agilent.SA.CoreUtils.InstInterfaces;
using Agilent.SA.CoreUtils.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.T2EVMMeasurement;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Linq;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	public class YScalePanelInfo : AmplitudeYScalePanelInfo
	{
		/// <summary>
		/// The MER/EVM selector key. It is created by CreateAndInitScaleType, and InitializePanel2
		/// puts a blank key in its slot while it is null.
		/// </summary>
		protected IRotarySoftKeyInfo m_YScaleType;
		
		public YScalePanelInfo(IDataDictionary data)
			: this(data, null) { }

		public YScalePanelInfo(IDataDictionary data, object[] constructorArgs)
			: base(data, constructorArgs)
		{
			// When present, the first argument is cast to EventHandler and invoked with this panel
			// after the base constructor has finished. The fourth, when present and positive,
			// becomes the panel's help context. Both casts assume those element types.
			if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
			{
				EventHandler h = constructorArgs[0] as EventHandler;
				h(this, EventArgs.Empty);

				if (constructorArgs.Length > 3 && (int)constructorArgs[3] > 0)
				{
					HelpContext = (int)constructorArgs[3];
				}
			}
		}


		/// <summary>
		/// Overrides the base Initialize with no work, so nothing the base would do there runs for
		/// this panel.
		/// </summary>
		protected override void Initialize()
		{
		}


		/// <summary>
		/// UpdateDataParamters has to come last because it dereferences the reference value,
		/// division, reference position and auto-scaling keys that the preceding calls create.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{

			CreateAndInitRefValue();
			CreateAndInitDivValue();
			CreateAndInitRefPos();
			CreateAndInitAutoScaling();
			//create Yscaletype rotary
			CreateAndInitScaleType();

			//update the Dataparameters attached
			UpdateDataParamters();
		}

		/// <summary>
		/// Offers only the three positions Top, Ctr and Bot. No parameter is attached here;
		/// UpdateDataParamters selects the one matching the focused trace.
		/// </summary>
		protected override void CreateAndInitRefPos()
		{

			_refPosition = Application.SoftKeyInfoFactory.CreateInstance(_refPosition);

			_refPosition.LabelText1 = ResourceCatalog.SoftpanelResources.ReferencePosition;
			_refPosition.AddElement("Top", YRefPosition.Top);
			_refPosition.AddElement("Ctr", YRefPosition.Center);
			_refPosition.AddElement("Bot", YRefPosition.Bottom);

		}


		private void CreateAndInitScaleType()
		{
			m_YScaleType = Application.SoftKeyInfoFactory.CreateInstance(m_YScaleType);

			m_YScaleType.ButtonStyle = RotaryStyle.SliderAndKnob;
			m_YScaleType.LabelText1 = ResourceCatalog.SoftpanelResources.ScaleType;
			m_YScaleType.UserEnabled = true;
			//setup rotary by adding rotary element, name and corresponding enum
			m_YScaleType.AddElement("MER", ScaleType.MER);
			m_YScaleType.AddElement("EVM", ScaleType.EVM);
			// Clicks go to OnYScaleTypeClick, which rebinds the reference value and division keys.
			m_YScaleType.Click = OnYScaleTypeClick;

			//reinitailize the selected item
			m_YScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");

			m_YScaleType.HelpContext = 41414;

            // The key is shown only for the IQ view with the upper-left window focused. That is
            // the same case in which UpdateDataParamters switches bindings by scale type; every
            // other view or focus hides it.
            ViewType dispviewType = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
            if (dispviewType.Equals(ViewType.IQmeas))
            {
                QuadWindowTypeEnum Windowfocus = (QuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;
                if (Windowfocus.Equals(QuadWindowTypeEnum.UPPER_LEFT))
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

		protected override void InitializePanel2()
		{
			// Keys go into a fixed slot order: scale type, reference offset, microwave path
			// control, internal preamp, reference position, auto scaling. Each missing key is
			// replaced by AddBlankKey so the keys after it do not shift.
			_internalPreamp = Application.SoftKeyInfoFactory.CreateInstance(_internalPreamp);

			_internalPreamp.LabelText1 = ResourceCatalog.SoftpanelResources.Internal;
			_internalPreamp.LabelText2 = ResourceCatalog.SoftpanelResources.Preamp;
			_internalPreamp.ButtonStyle = BranchStyle.TwoState;
			_internalPreamp.Enabled = true;
			_internalPreamp.KeyState = SoftKeyStates.Up;
			_internalPreamp.Name = "_internalPreamp";
			_internalPreamp.UserEnabled = true;
			// The preamp key is shown only when neither front-end gain nor RF input power ranging
			// is available; it branches to the internal preamp panel.
			_internalPreamp.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
			_internalPreamp.HelpContext = 3036;

			//add Yscale rotary button if available 
			if (m_YScaleType != null)
			{
				Add(m_YScaleType);
			}
			else
			{
				AddBlankKey();
			}

			//add Ref offset button if available
			if (_refOffset != null)
			{
				Add(_refOffset);
			}
			else
			{
				AddBlankKey();
			}

			//Add Microwave Path Control branch button
			if (_dataDictionary.Contains("Microwave Path Control"))
			{
				// The branch key is enabled and shown only while the parameter itself is enabled,
				// and its selection tracks that parameter. When the dictionary lacks the
				// parameter, the slot is blank.
				IEnumParameter enumParam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");

				_microwavePathControl = Application.SoftKeyInfoFactory.CreateInstance(_microwavePathControl);

				_microwavePathControl.LabelText1 = ResourceCatalog.SoftpanelResources.MicroWavePathCtrl;
				_microwavePathControl.ButtonStyle = OneOfNBranchStyle.Branch;
				_microwavePathControl.Enabled = enumParam.Enabled;
				_microwavePathControl.KeyState = SoftKeyStates.Up;
				_microwavePathControl.Name = _microwavePathControl.ToString();
				_microwavePathControl.Visible = enumParam.Enabled;
				_microwavePathControl.SelectedEnumParameter = enumParam;
                _microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
				_microwavePathControl.HelpContext = 4027;
				Add(_microwavePathControl);

			}
			else
			{
				AddBlankKey();
			}

			// The preamp is always added, even when hidden, so its slot is never filled by a
			// blank.
			Add(_internalPreamp);

			//add Yscale Ref Position button if available
			if (_refPosition != null)
			{
				Add(_refPosition);
			}
			else
			{
				AddBlankKey();
			}

			//add Auto scaling button if available
			if (_autoScaling != null)
			{
				Add(_autoScaling);
			}
			else
			{
				AddBlankKey();
			}

		}


		protected virtual void UpdateDataParamters()
		{
			// Binds the four keys from DispViewType and, for views with several traces, the
			// window-focus parameter. Example: IQmeas with UPPER_LEFT focus and YScaleType MER
			// binds YRefValueLogMERVsSubcarr and YScaleDivLogMERVsSubcarr; with any other scale
			// type the LinEVM pair is bound instead.
			ViewType dispViewType = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
			switch (dispViewType)
			{
				case ViewType.IQmeas:
					QuadWindowTypeEnum Winfocus = (QuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;
					// Only the upper-left quadrant binds the keys; any other focus hides all four
					// instead.
					if (Winfocus == QuadWindowTypeEnum.UPPER_LEFT)
					{
						//show softkeys yscale type key,
						//assign data parameter and update help context
                        if (((ScaleType)_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.MER))
                        {
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                        }
                        else
                        {
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                        }
                        // Reference position and auto scaling use the LogMER parameters whichever
                        // scale type is selected; only value and division follow the scale type.
                        _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                        _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                        // Help ids rise by one per trace within each key: reference value
                        // 41402–41407, division 41408–41413, reference position 41415–41420, auto
                        // scaling 41421–41426.
                        _refValue.HelpContext = 41402;
                        _scalePerDiv.HelpContext = 41408;
                        _refPosition.HelpContext = 41415;
                        _autoScaling.HelpContext = 41421;
					}

					else
					{
						//hide unused stuff
						_refValue.Visible = false;
						_scalePerDiv.Visible = false;
						_refPosition.Visible = false;
                        _autoScaling.Visible = false;
					}
					break;

				case ViewType.ChannelFrequencyResponse:
					ChannelFreqResponseWindowTypeEnum winFocus = (ChannelFreqResponseWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value;
					// Only BOTTOM_RIGHT, TOP_LEFT and TOP_RIGHT are handled. Any other focus value
					// leaves the keys' current bindings, help contexts and visibility untouched.
					switch (winFocus)
					{
						case ChannelFreqResponseWindowTypeEnum.BOTTOM_RIGHT:
							//show and assign the yscale panel
							_refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
							_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

							_refValue.HelpContext = 41403;
							_scalePerDiv.HelpContext = 41409;
							_refPosition.HelpContext = 41416;
							_autoScaling.HelpContext = 41422;

							break;
						case ChannelFreqResponseWindowTypeEnum.TOP_LEFT:
							//show and assign the yscale panel
							_refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
							_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

							_refValue.HelpContext = 41404;
							_scalePerDiv.HelpContext = 41410;
							_refPosition.HelpContext = 41417;
							_autoScaling.HelpContext = 41423;

							break;

						case ChannelFreqResponseWindowTypeEnum.TOP_RIGHT:
							//show and assign the yscale panel
							_refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
							_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
							_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
							_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

							_refValue.HelpContext = 41405;
							_scalePerDiv.HelpContext = 41411;
							_refPosition.HelpContext = 41418;
							_autoScaling.HelpContext = 41424;

							break;
					}


					break;

				// Summary and Symbol views need no focus lookup; each binds one fixed set of
				// time-domain parameters.
				case ViewType.Summary:
					_refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
					_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
					_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
					_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");


					_refValue.HelpContext = 41406;
					_scalePerDiv.HelpContext = 41412;
					_refPosition.HelpContext = 41419;
					_autoScaling.HelpContext = 41425;
					break;
				case ViewType.Symbol:
					_refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
					_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
					_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
					_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsTime");

					_refValue.HelpContext = 41407;
					_scalePerDiv.HelpContext = 41413;
					_refPosition.HelpContext = 41420;
					_autoScaling.HelpContext = 41426;
					break;
                // QPSKmeasError and every unlisted view hide all four keys instead of binding
                // them.
                case ViewType.QPSKmeasError:
                    //hide unused stuff
				    _refValue.Visible = false;
				    _scalePerDiv.Visible = false;
				    _refPosition.Visible = false;
				    _autoScaling.Visible = false;
				    break;
				default:
					//hide unused stuff
					_refValue.Visible = false;
					_scalePerDiv.Visible = false;
					_refPosition.Visible = false;
					_autoScaling.Visible = false;
					break;
			}
		}

        protected void OnYScaleTypeClick(object sender, EventArgs e)
        {
            // Acts only for the IQ view with the upper-left focus; elsewhere the click changes no
            // bindings. The test here is the reverse of UpdateDataParamters: a stored YScaleType
            // of EVM binds the MER parameters, and any other value binds the EVM ones. Reference
            // position and auto scaling are not rebound.
            ViewType dispViewType = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
            if (dispViewType.Equals(ViewType.IQmeas))
            {
                QuadWindowTypeEnum Winfocus = (QuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;
                if (Winfocus.Equals(QuadWindowTypeEnum.UPPER_LEFT))
                {
                    if (((ScaleType)_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.EVM))
                    {
                        _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                        _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                    }
                    else
                    {
                        _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                        _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                    }
                    _refValue.HelpContext = 41402;
                    _scalePerDiv.HelpContext = 41408;
                }
            }
        }

		/// <summary>
		/// These getters return the inherited keys as they currently stand. AttenuationButton
		/// returns _attenuation, which nothing in this class creates or adds to a panel.
		/// </summary>
		public IActiveFunctionSoftKeyInfo YScaleRefValueButton { get { return _refValue; } } 

		public IActiveFunctionSoftKeyInfo YScaleDivButton { get { return _scalePerDiv; } } 

		public IRotarySoftKeyInfo YScaleRefPosButton { get { return _refPosition; } } 

		public IRotarySoftKeyInfo AutoScalingButton { get { return _autoScaling; } } 

		public IBranchSoftKeyInfo AttenuationButton { get { return _attenuation; } } 
    }

	/// <summary>
	/// Default YScale Panel Info class for any measurements that don't have anything to put into the y scale panel.
	/// </summary>
	public class YScalePanelInfo_empty : SoftPanelInfo
	{
		/// <summary>
		/// Creates an empty Y scale soft panel
		/// </summary>
		/// <param name="data">Data dictionary of the measurement</param>
		public YScalePanelInfo_empty(IDataDictionary data)
			: this(data, null) { }

		/// <summary>
		/// Creates an empty Y scale soft panel
		/// </summary>
		/// <param name="data">Data dictionary of the measurement</param>
		/// <param name="constructorArgs">first element is the help context id, if positive</param>
		public YScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
			: base(data)
		{
			// Here the first element, not the fourth, carries the help context. It is read only
			// when the array is non-null and must be a boxed int for the cast.
			if (constructorArgs != null && (int)constructorArgs[0] > 0)
			{
				HelpContext = (int)constructorArgs[0];
			}
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Title = "Y Scale";
			this.Name = "YScalePanelInfoEmpty";
		}
	}
}
