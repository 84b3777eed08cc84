/*
 * Builds the two-page Meas Setup soft-key panel for the transmit-power measurement and keeps its
 * keys in step with named parameters in the data dictionary. The constructor takes the view
 * container and its measurement from the arguments, creates and places every key, and registers
 * OnActivated to run when the panel is activated. ConnectEvents binds keys to parameters and
 * subscribes to their change events, and DisconnectEvents undoes both by the same names, so the
 * two must stay paired. Change handlers post the matching Update method to the panel's UI thread.
 * Those methods read current values and refresh supplemental text, readbacks, enabled flags and
 * key-down state.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.DrawEngine.Interop;
using Agilent.SA.Utils;
using Agilent.SAPhysics;
using Keysight.SA.Data;
using Agilent.SA.Measurements;


namespace Agilent.SA.Measurements.TxPower
{
	/// <summary>
	/// Soft-panel description for Meas Setup; the keys are configured here, and the panel itself is
	/// built from this information.
	/// </summary>
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
		IActiveFunctionSoftKeyInfo _averageHoldNumber;
		IRotarySoftKeyInfo _averageMode;
		IBranchSoftKeyInfo _averageType;
		/// <summary>
		/// Threshold key whose data parameter is swapped between the absolute and relative
		/// threshold buffers by UpdateThresholdLevelKey.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo _thresholdLevel;
		protected IBranchSoftKeyInfo _measMethod;
		protected IActiveFunctionSoftKeyInfo _burstWidth;
		protected IAutoOneOfNSoftKeyInfo _ifGain;
		protected IActiveFunctionSoftKeyInfo _measInterval;
		IGreenSoftKeyInfo _measPreset;

		/// <summary>
		/// Stays null when no usable container is passed in; most handlers test for null before
		/// using it.
		/// </summary>
		protected TxPowerViewContainer	_viewContainer;
		/// <summary>
		/// Null when the container's measurement is not a TxPowerMeas; OnMeasPreset then does
		/// nothing.
		/// </summary>
		private TxPowerMeas	_parentMeas;

		public MeasSetupPanelInfo (
			IDataDictionary			dic,
			object[]				args)
			: base (dic, args)
		{
			// Arguments are read first so _viewContainer and _parentMeas are set before any
			// handler that uses them can run.
			ExtractArgs (args);
			InitializePanel ();
			ActiveContext = OnActivated;
		}

		#region Create the panel
		private void ExtractArgs(object[] args)
		{
			// Null or empty args leave both fields null, and a first element of another type
			// leaves them null through the 'as' casts.
			if (args != null && args.Length >= 1 )
			{
				_viewContainer = args[0] as TxPowerViewContainer;
				if (_viewContainer != null)
					_parentMeas = _viewContainer.Measurement as TxPowerMeas;
			}
		}

		private void InitializePanel()
		{
            // The field is still null here, so the factory call can draw only on its declared type
            // to choose the kind of key it returns.
            _averageHoldNumber = SoftKeyInfoFactory.CreateInstance(_averageHoldNumber);
            _averageHoldNumber.BinaryLeftText = SoftpanelResources.On;
            _averageHoldNumber.BinaryRightText = SoftpanelResources.Off;
            _averageHoldNumber.ButtonStyle = ActiveFunctionStyle.UniversalOffState;
            _averageHoldNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            _averageHoldNumber.HelpContext = 8015;
            _averageHoldNumber.Enabled = true;
            _averageHoldNumber.KeyState = SoftKeyStates.KeyUp;
            _averageHoldNumber.Name = @"_averageHoldNumber";
            // Positions 0 to 5 place the six keys on the first page.
            _averageHoldNumber.Position = 0;
            _averageHoldNumber.UserEnabled = false;
            _averageHoldNumber.Visible = true;
            _averageMode = SoftKeyInfoFactory.CreateInstance(_averageMode);
            // Each rotary element pairs a displayed label with the ExpRepeat value it selects.
            _averageMode.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Expo);
            _averageMode.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            _averageMode.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.ColumnList;
            _averageMode.SetMultilineLabels(SoftpanelResources.AverageMode);
            _averageMode.HelpContext = 8016;
            _averageMode.Enabled = true;
            _averageMode.KeyState = SoftKeyStates.KeyUp;
            _averageMode.Name = @"_averageMode";
            _averageMode.Position = 1;
            _averageMode.UserEnabled = false;
            _averageMode.Visible = true;
            _averageType = SoftKeyInfoFactory.CreateInstance(_averageType);
            // A branch key opens another panel, built from AvgTypePanelInfo, instead of editing a
            // value.
            _averageType.BranchContext = new SoftPanelActivationInfo(typeof(AvgTypePanelInfo));
            _averageType.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.UniversalOffState;
            _averageType.SetMultilineLabels(SoftpanelResources.AverageType);
            _averageType.HelpContext = 8017;
            _averageType.Enabled = true;
            _averageType.KeyState = SoftKeyStates.KeyUp;
            _averageType.Name = @"_averageType";
            _averageType.Position = 2;
            _averageType.UserEnabled = true;
            _averageType.Visible = true;
            _thresholdLevel = SoftKeyInfoFactory.CreateInstance(_thresholdLevel);
            _thresholdLevel.BinaryLeftText = SoftpanelResources.Abs;
            _thresholdLevel.BinaryRightText = SoftpanelResources.Rel;
            _thresholdLevel.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Ternary2of3AsBinary;
            _thresholdLevel.SetMultilineLabels(SoftpanelResources.ThresholdLvl);
            _thresholdLevel.HelpContext = 8018;
            _thresholdLevel.KeyState = SoftKeyStates.KeyUp;
            _thresholdLevel.Name = @"_thresholdLevel";
            _thresholdLevel.Position = 3;
            _thresholdLevel.UserEnabled = true;
            _thresholdLevel.Visible = true;
            _thresholdLevel.Enabled = true;
            _measMethod = SoftKeyInfoFactory.CreateInstance(_measMethod);
            _measMethod.BranchContext = new SoftPanelActivationInfo(typeof(MeasMethodPanelInfo));
            _measMethod.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.UniversalOffState;
            _measMethod.SetMultilineLabels(SoftpanelResources.MeasMethod);
            _measMethod.HelpContext = 8019;
            _measMethod.Enabled = true;
            _measMethod.KeyState = SoftKeyStates.KeyUp;
            _measMethod.Name = @"_measMethod";
            _measMethod.Position = 4;
            _measMethod.UserEnabled = true;
            _measMethod.Visible = true;
            _burstWidth = SoftKeyInfoFactory.CreateInstance(_burstWidth);
            _burstWidth.BinaryLeftText = SoftpanelResources.AutoDet;
            _burstWidth.BinaryRightText = SoftpanelResources.Man;
            _burstWidth.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.TernaryAsBinaryOffState;
            _burstWidth.SetMultilineLabels(SoftpanelResources.BurstWidth);
            _burstWidth.HelpContext = 8020;
            _burstWidth.KeyState = SoftKeyStates.KeyUp;
            _burstWidth.Name = @"_burstWidth";
            _burstWidth.Position = 5;
            _burstWidth.UserEnabled = true;
            _burstWidth.Visible = true;
            // Pressing the burst width key also clears the threshold key's highlight unless a
            // threshold buffer is being edited.
            _burstWidth.Click += OnBurstWidthClick;
            _burstWidth.Enabled = true;
            Add(_averageHoldNumber);
            Add(_averageMode);
            Add(_averageType);
            Add(_thresholdLevel);
            Add(_measMethod);
            Add(_burstWidth);
            // Keys added after the break go on a second page, where positions start again at 0.
            AddPageBreak();
            _ifGain = SoftKeyInfoFactory.CreateInstance(_ifGain);
            // The handler runs once the IF gain sub-panel is built, so help contexts can be set on
            // its keys.
            _ifGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo),
                                                        new EventHandler(OnIfGainPanelConstructed));
            _ifGain.Enabled = true;
            _ifGain.SetMultilineLabels(SoftpanelResources.IfGain);
            _ifGain.HelpContext = 8052;
            _ifGain.KeyState = SoftKeyStates.KeyUp;
            _ifGain.Name = @"_ifGain";
            _ifGain.Position = 0;
            _ifGain.UserEnabled = true;
            // The key is shown only when IoUtils reports that IF gain is available.
            _ifGain.Visible = IoUtils.IFGainIsAvailable;
            _measInterval = SoftKeyInfoFactory.CreateInstance(_measInterval);
            _measInterval.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryOffState;
            _measInterval.SetMultilineLabels(SoftpanelResources.MeasInterval);
            _measInterval.HelpContext = 8053;
            _measInterval.Enabled = true;
            _measInterval.KeyState = SoftKeyStates.KeyUp;
            _measInterval.Name = @"_measInterval";
            _measInterval.Position = 1;
            _measInterval.UserEnabled = true;
            // Created hidden at position 1 of the second page.
            _measInterval.Visible = false;
            _measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);
            // Assignment rather than '+=', so OnMeasPreset replaces any click handler already set.
            _measPreset.Click = OnMeasPreset;
            _measPreset.ButtonStyle = Agilent.SA.AppCommon.GreenButtonStyle.UniversalOffState;
            _measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            _measPreset.HelpContext = 8024;
            _measPreset.Enabled = true;
            _measPreset.KeyState = SoftKeyStates.KeyUp;
            _measPreset.Name = @"_measPreset";
            // Position 5 on the second page, leaving positions 2 to 4 free on that page.
            _measPreset.Position = 5;
            _measPreset.UserEnabled = false;
            _measPreset.Visible = true;

            Add(_ifGain);
            Add(_measInterval);
            Add(_measPreset);
            HelpContext = 8044;
            Name = @"MeasSetupPanelInfo";
            Title = SoftpanelResources.MeasSetupTitle;
        }
		#endregion
		#region Connect and Disconnect

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			
			// SafeGet followed by 'as' gives null when a name is missing or has another type, and
			// that key is then left unbound.
			_averageHoldNumber.SelectedDataParameter       = _dataDictionary.SafeGet(@"Average Number")          as IIntParameter;
			_averageHoldNumber.SelectedBooleanParameter    = _dataDictionary.SafeGet(@"Average State")           as IBooleanParameter;
			_averageMode.SelectedEnumParameter             = _dataDictionary.SafeGet(@"Average Mode")            as IExpRepeatParameter;
			_thresholdLevel.SelectedEnumParameter          = _dataDictionary.SafeGet(@"TXP_ThresholdType")       as IEnumParameter;
			// The burst width key takes both the time value and its auto flag, matching its
			// AutoDet/Man binary text.
			_burstWidth.SelectedDataParameter              = _dataDictionary.SafeGet(@"TXP_BurstWidth")          as ITimeParameter;
			_burstWidth.SelectedBooleanParameter           = _dataDictionary.SafeGet(@"TXP_BurstWidthAuto")      as IBooleanParameter;
			_ifGain.SelectedBooleanParameter               = _dataDictionary.SafeGet(@"IFGainAuto")              as IBooleanParameter;

			// Each subscription must have a matching removal in DisconnectEvents; otherwise the
			// parameter keeps calling into this panel and keeps it alive.
			IEnumParameter averageTypeParam = _dataDictionary.SafeGet(@"Average Type Txp") as IEnumParameter;
			if(averageTypeParam != null)
				averageTypeParam.AfterValueChanged += OnAverageTypeChanged;

			// The same threshold-type parameter is bound to the key above and also watched here so
			// the key's data parameter can be swapped.
			IEnumParameter thresholdTypeParam = _dataDictionary.SafeGet(@"TXP_ThresholdType") as IEnumParameter;
			if(thresholdTypeParam != null)
				thresholdTypeParam.AfterValueChanged += OnThresholdTypeChanged;

			IEnumParameter meathMethodParam = _dataDictionary.SafeGet(@"TXP_MeasMethod") as IEnumParameter;
			if(meathMethodParam != null)
				meathMethodParam.AfterValueChanged +=  OnMeasMethodChanged;

			IBooleanParameter burstAutoParam = _dataDictionary.SafeGet(@"TXP_BurstWidthAuto")  as IBooleanParameter;
			if(burstAutoParam != null)
				burstAutoParam.AfterValueChanged += OnBurstAutoChanged;

			IBooleanParameter ifGainAutoParam = _dataDictionary.SafeGet(@"IFGainAuto")  as IBooleanParameter;
			if(ifGainAutoParam != null)
				ifGainAutoParam.AfterValueChanged +=  OnIfGainAutoChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			
			// Clearing the bindings stops the keys from reading or writing parameters while the
			// panel is disconnected.
			_averageHoldNumber.SelectedDataParameter = null;
			_averageHoldNumber.SelectedBooleanParameter = null;
			_averageMode.SelectedEnumParameter = null;
			_thresholdLevel.SelectedEnumParameter = null;
			_burstWidth.SelectedDataParameter = null;
			_burstWidth.SelectedBooleanParameter = null;
			_ifGain.SelectedBooleanParameter = null;

			// Parameters are fetched again by name; removing a handler that was never added has no
			// effect in C#.
			IEnumParameter averageTypeParam = _dataDictionary.SafeGet(@"Average Type Txp") as IEnumParameter;
			if(averageTypeParam != null)
				averageTypeParam.AfterValueChanged -= OnAverageTypeChanged;

			IEnumParameter thresholdTypeParam = _dataDictionary.SafeGet(@"TXP_ThresholdType") as IEnumParameter;
			if(thresholdTypeParam != null)
				thresholdTypeParam.AfterValueChanged -= OnThresholdTypeChanged;

			IEnumParameter meathMethodParam = _dataDictionary.SafeGet(@"TXP_MeasMethod") as IEnumParameter;
			if(meathMethodParam != null)
				meathMethodParam.AfterValueChanged -=  OnMeasMethodChanged;

			IBooleanParameter burstAutoParam = _dataDictionary.SafeGet(@"TXP_BurstWidthAuto")  as IBooleanParameter;
			if(burstAutoParam != null)
				burstAutoParam.AfterValueChanged -= OnBurstAutoChanged;

			IBooleanParameter ifGainAutoParam = _dataDictionary.SafeGet(@"IFGainAuto")  as IBooleanParameter;
			if(ifGainAutoParam != null)
				ifGainAutoParam.AfterValueChanged -=  OnIfGainAutoChanged;
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Refreshes every key directly from current values, rather than waiting for a change
		/// event.
		/// </summary>
		private void OnActivated(object sender, EventArgs e)
		{
			UpdateAverageTypeKey();
			UpdateThresholdLevelKey();
			UpdateMeasMethodKey();
			UpdateIfGainKey();
			IEnumParameter param = _dataDictionary.SafeGet(@"TXP_ThresholdType") as IEnumParameter;
			if (param != null && _thresholdLevel.SoftKey != null)
			{
				// The threshold key's binary toggle is true exactly when the threshold type is
				// Relative, and false for any other value.
				if ((eThresholdType)param.Value == eThresholdType.Relative)
					(_thresholdLevel.SoftKey as ActiveFunctionButton).BinaryToggle = true;
				else
					(_thresholdLevel.SoftKey as ActiveFunctionButton).BinaryToggle = false;
			}
		}

        private void OnIfGainPanelConstructed(object sender, EventArgs ea)
        {
            // The 'as' cast skips the setup when the sender is not an IfGainPanelInfo.
            IfGainPanelInfo ifGainPanelInfo = sender as IfGainPanelInfo;
            if (ifGainPanelInfo != null)
            {
                ifGainPanelInfo.HelpContext = 8052;

                // Both gain choices share one help context, while the auto key has its own.
                ifGainPanelInfo.IfGainAuto.HelpContext = 8021;
                ifGainPanelInfo.HighGain.HelpContext = 8022;
                ifGainPanelInfo.LowGain.HelpContext = 8022;
            }
        }

		private void OnAverageTypeChanged(object sender, EventArgs e)
		{
			// The update is posted to the SoftPanel control's thread and runs later, not inside
			// the change notification.
			ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdateAverageTypeKey));
		}

		private void OnThresholdTypeChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdateThresholdLevelKey));
		}

		private void OnMeasMethodChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdateMeasMethodKey));
		}

		private void OnBurstAutoChanged(object sender, EventArgs e)
		{
			// A change to burst width auto does not refresh the burst key itself; it only resets
			// the threshold key's highlight.
			ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(SetThresholdLevelKeyToNormal));
		}

		protected virtual void OnIfGainAutoChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdateIfGainKey));
		}

		private void OnMeasPreset(object sender, EventArgs e)
		{
			if (_parentMeas != null)
				_parentMeas.Preset();
		}

		private void OnBurstWidthClick(object sender, EventArgs e)
		{
			SetThresholdLevelKeyToNormal();
		}
		#endregion

		#region Update Key State
		/// <summary>
		/// Sets the average type key's supplemental text from the current value. MaximumAvg and
		/// MinimumAvg get an extra line break appended. PwrRMS and any value not listed both show
		/// PwrAvgRms.
		/// </summary>
		private void UpdateAverageTypeKey()
		{
			IEnumParameter valueParam = _dataDictionary.SafeGet(@"Average Type Txp")  as IEnumParameter;
			if (valueParam != null)
			{
				switch ((AverageTypeTxp)valueParam.Value)
				{
					case AverageTypeTxp.LogPwrVideoAvg:
						_averageType.SetMultilineSupplemental(SoftpanelResources.LogPwrAvgVideoSupp);
						break;
					case AverageTypeTxp.PwrRMS:
						_averageType.SetMultilineSupplemental(SoftpanelResources.PwrAvgRms);
						break;
					case AverageTypeTxp.MaximumAvg:
						_averageType.SetMultilineSupplemental(SoftpanelResources.MaxAvg + Environment.NewLine);
						break;
					case AverageTypeTxp.MinimumAvg:
						_averageType.SetMultilineSupplemental(SoftpanelResources.MinAvg + Environment.NewLine);
						break;
					default:
						_averageType.SetMultilineSupplemental(SoftpanelResources.PwrAvgRms);
						break;
				}
			}
		}

		/// <summary>
		/// Worked case: type Absolute while the active function edits the absolute buffer switches
		/// editing to the relative buffer and keeps the key down. Editing the relative buffer keeps
		/// the key down. Editing anything else raises the key. Relative mirrors this with the
		/// buffers exchanged. Type values other than these two change nothing.
		/// </summary>
		private void UpdateThresholdLevelKey()
		{
			IEnumParameter param = _dataDictionary.SafeGet(@"TXP_ThresholdType") as IEnumParameter;
			if(param != null)
			{
				IAmplitudeParameter thresAbsParam = _dataDictionary.SafeGet(@"TXP_AbsAmpThresholdInputBuffer") as IAmplitudeParameter;
				IRelativeAmplitudeParameter thresRelParam = _dataDictionary.SafeGet(@"TXP_RelAmpThresholdInputBuffer") as IRelativeAmplitudeParameter;

				switch ((eThresholdType)param.Value)
				{
					// If the absolute buffer or the active function is missing, the key state is
					// left alone, but the key's data parameter is still reassigned below.
					case eThresholdType.Absolute:
						// Update Abs/Rel active key
						if ( thresAbsParam != null
							&& _viewContainer != null
							&& _viewContainer.ActiveFunction != null )
						{
							if ( _viewContainer.ActiveFunction.SelectedObject == thresAbsParam )
							{
								_viewContainer.ActiveFunction.SelectedObject = thresRelParam;
								_thresholdLevel.KeyState = SoftKeyStates.KeyDown;
							}
							else if (_viewContainer.ActiveFunction.SelectedObject == thresRelParam)
							{
								_thresholdLevel.KeyState = SoftKeyStates.KeyDown;
							}
							else
								_thresholdLevel.KeyState = SoftKeyStates.KeyUp;
						}
						// With type Absolute the key is bound to the relative buffer, and with
						// type Relative to the absolute buffer.
						_thresholdLevel.SelectedDataParameter = _dataDictionary.SafeGet(@"TXP_RelAmpThresholdInputBuffer") as IRelativeAmplitudeParameter;
						break;
					case eThresholdType.Relative:
						// Update Abs/Rel active key
						if ( thresRelParam != null
							&& _viewContainer != null
							&& _viewContainer.ActiveFunction != null )
						{
							if ( _viewContainer.ActiveFunction.SelectedObject == thresRelParam )
							{
								_viewContainer.ActiveFunction.SelectedObject = thresAbsParam;
								_thresholdLevel.KeyState = SoftKeyStates.KeyDown;
							}
							else if (_viewContainer.ActiveFunction.SelectedObject == thresAbsParam)
							{
								_thresholdLevel.KeyState = SoftKeyStates.KeyDown;
							}
							else
								_thresholdLevel.KeyState = SoftKeyStates.KeyUp;
						}
						_thresholdLevel.SelectedDataParameter = _dataDictionary.SafeGet(@"TXP_AbsAmpThresholdInputBuffer") as IAmplitudeParameter;
						break;
				}
			}
		}

		/// <summary>
		/// Virtual so a derived panel can change how the method choice maps to key states; the
		/// threshold key stays enabled under both methods.
		/// </summary>
		protected virtual void UpdateMeasMethodKey()
		{
			IEnumParameter param = _dataDictionary.SafeGet(@"TXP_MeasMethod") as IEnumParameter;
			if (param != null)
			{
				ITimeParameter widthParam = _dataDictionary.SafeGet(@"TXP_BurstWidth") as ITimeParameter;

				switch ((MeasMethod)param.Value)
				{
					case MeasMethod.Normal:
						_thresholdLevel.Enabled = true;
						_measMethod.SetMultilineSupplemental(SoftpanelResources.AboveThresholdLvlSupp);
						_burstWidth.Enabled = false;

						// With Normal the burst width key is disabled, so if the active function
						// is editing burst width its selection is cleared rather than left on a
						// disabled key.
						if ( widthParam != null
							&& _viewContainer != null
							&& _viewContainer.ActiveFunction != null
							&& _viewContainer.ActiveFunction.SelectedObject == widthParam )
							_viewContainer.ActiveFunction.SelectedObject = null;
						break;

					// SpecifiedBurstWidth enables the burst width key but leaves any current
					// active-function selection as it is.
					case MeasMethod.SpecifiedBurstWidth:
						_thresholdLevel.Enabled = true;
						_measMethod.SetMultilineSupplemental(SoftpanelResources.MeasuredBurstWidthSupp);
						_burstWidth.Enabled = true;
						break;
				}
			}
		}

		/// <summary>
		/// Raises the threshold key only when the active function is editing neither threshold
		/// buffer; otherwise the key state is left unchanged.
		/// </summary>
		private void SetThresholdLevelKeyToNormal()
		{
			if (_viewContainer.ActiveFunction != null)
			{
				IAmplitudeParameter thresAbsParam = _dataDictionary.SafeGet(@"TXP_AbsAmpThresholdInputBuffer") as IAmplitudeParameter;
				IRelativeAmplitudeParameter thresRelParam = _dataDictionary.SafeGet(@"TXP_RelAmpThresholdInputBuffer") as IRelativeAmplitudeParameter;

				if(_viewContainer.ActiveFunction.SelectedObject != thresAbsParam && _viewContainer.ActiveFunction.SelectedObject != thresRelParam)
				_thresholdLevel.KeyState = SoftKeyStates.KeyUp;
			}
		}
        /// <summary>
        /// Reads the IFGain value, not the IFGainAuto flag whose change triggers this update: true
        /// shows the high-gain readback and false the low-gain one. A missing parameter leaves the
        /// readback unchanged.
        /// </summary>
        protected virtual void UpdateIfGainKey()
		{
			IBooleanParameter param = _dataDictionary.SafeGet(@"IFGain")  as IBooleanParameter;
			if (param != null)
			{
				if (param.Value == true)
				{
					_ifGain.SetMultilineReadback(SoftpanelResources.HighGainReadback);
				}
				else
				{
					_ifGain.SetMultilineReadback(SoftpanelResources.LowGainReadback);
				}
			}
		}
        #endregion
    }
}
