/*
 * Builds two soft-key panels for the PvT measurement. One is a trace-detector panel with max-hold
 * and min-hold keys, plus 70us RMS and burst trace keys for the advanced measurement. The other is
 * an X-scale panel whose four keys are rebound to per-view parameters. Both panels fetch
 * parameters from the data dictionary by string key and react to the "ViewSwitch" parameter's
 * AfterValueChanged event. ConnectEvents applies the current state and then subscribes;
 * DisconnectEvents unsubscribes. The X-scale panel also listens to window-focus changes in the RF
 * envelope and rise/fall views, and hands its rebinding to the view container's SafeBeginInvoke.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.LtePvT
{
	/// <summary>
	/// Trace Detector Panel
	/// </summary>
	internal class TraceDetectorPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Max-hold and min-hold rotary keys. They stay null until InitializePanelInfo replaces
		/// them with factory-created instances.
		/// </summary>
		private IRotarySoftKeyInfo _maxHold;
		private IRotarySoftKeyInfo _minHold;
		/// <summary>
		/// Boolean parameters bound to the hold keys. AdjustButtonsEnabled switches these
		/// parameters' Enabled flags, not the keys' own flags.
		/// </summary>
		private IBooleanParameter m_MinHoldState;
		private IBooleanParameter m_MaxHoldState;
		/// <summary>
		/// The "ViewSwitch" parameter. Its value decides which trace parameters are enabled, and
		/// its change event drives AdjustButtonsEnabled.
		/// </summary>
		private IEnumParameter m_ViewSelect;
		private MeasurementBase _theMeas;
		/// <summary>
		/// These stay null unless _isSupportAdv is true. Every access to them sits behind that flag
		/// or inside a handler that is only subscribed when the flag is set.
		/// </summary>
		private IBooleanParameter _power70usRMSTraceState;
		private IBooleanParameter _burstTraceState;
        /// <summary>
        /// Set in the constructor, before InitializePanelInfo runs, because it decides whether the
        /// advanced-only keys are created.
        /// </summary>
        private bool _isSupportAdv = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public TraceDetectorPanelInfo(IDataDictionary dict, object[] constructorArgs)
			: base(dict, constructorArgs)
		{
			// constructorArgs[0] must be a MeasurementBase. The direct cast throws
			// InvalidCastException for any other type, and an empty array throws
			// IndexOutOfRangeException.
			_theMeas = (MeasurementBase)constructorArgs[0];
			if (_theMeas is LteAdvPvTMeasurement)
			{
			    _isSupportAdv = true;
			}
			InitializePanelInfo(dict);
		}

		private void InitializePanelInfo(IDataDictionary dict)
		{
			// The factory is given the field's current null value, and its result is cast to the
			// rotary key interface.
			_maxHold = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_maxHold);
			_minHold = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_minHold);

			// [MaxHold]
			_maxHold.ButtonStyle = RotaryStyle.List;
			// The On and Off labels only display state. The actual state comes from the boolean
			// parameter bound below.
			_maxHold.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			_maxHold.Enabled = true;
			// Positions 0 and 1 place max hold first and min hold second on the panel.
			_maxHold.Position = 0;

			_maxHold.Name = _maxHold.ToString();
			_maxHold.Visible = true;
			_maxHold.HelpContext = 40687;
			_maxHold.LabelText1 = SoftpanelResources.MaxHoldTrace;
			// The parameter is looked up by its dictionary key and becomes the key's selected
			// boolean parameter.
			m_MaxHoldState = dict.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
			_maxHold.SelectedBooleanParameter = m_MaxHoldState;

			// [MinHold]
			_minHold.ButtonStyle = RotaryStyle.List;
			_minHold.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			_minHold.Enabled = true;
			_minHold.Position = 1;

			_minHold.Name = _minHold.ToString();
			_minHold.Visible = true;
			_minHold.HelpContext = 40688;
			_minHold.LabelText1 = SoftpanelResources.MinHoldTrace;
			m_MinHoldState = dict.SafeGet<IBooleanParameter>("PVT_MinHoldState");
			_minHold.SelectedBooleanParameter = m_MinHoldState;

			// Kept in a field so ConnectEvents, DisconnectEvents and AdjustButtonsEnabled all use
			// the same parameter instance.
			m_ViewSelect = dict.SafeGet<IEnumParameter>("ViewSwitch");

			Add(_maxHold);
			Add(_minHold);

            if (_isSupportAdv)
            {
				// The advanced keys are built through AddRotaryKey and read their parameters from
				// the inherited _dataDictionary rather than the dict argument. The 70us key uses
				// Immediate style, while the burst key uses List style.
				IRotarySoftKeyInfo k3 = AddRotaryKey(RotaryStyle.Immediate, LteAdvResources.Power70usTraceState);
				k3.RotaryTexts = new List<string> { SoftpanelResources.On, SoftpanelResources.Off };
				_power70usRMSTraceState = _dataDictionary.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
				k3.SelectedBooleanParameter = _power70usRMSTraceState;
				k3.HelpContext = 40738;

				IRotarySoftKeyInfo k4 = AddRotaryKey(RotaryStyle.List, LteAdvResources.BurstTraceState);
				k4.RotaryTexts = new List<string> { SoftpanelResources.On, SoftpanelResources.Off };
				_burstTraceState = _dataDictionary.SafeGet<IBooleanParameter>("PVT_BurstTraceState");
				k4.SelectedBooleanParameter = _burstTraceState;
				k4.HelpContext = 40739;
            }

			// Panel-level title, name and help context, set after all keys exist.
			Title = SoftpanelResources.TraceDetector;
			Name = "TraceDetectorPanel";
			HelpContext = 40686;
		}

		/// <summary>
		/// Button states are synced to the current view before subscribing, so the panel is correct
		/// even if the view never changes. The link-type handler is then called once and runs after
		/// AdjustButtonsEnabled. For example, on RfEnvelope with an uplink link type, the 70us
		/// parameter is first enabled and then disabled.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			AdjustButtonsEnabled();
			// The delegate created here and the one built in DisconnectEvents are separate
			// instances. Removal still works because C# delegate equality compares the target and
			// the method.
			EventHandler valueChangedHandler = OnParamValueChanged;
			m_ViewSelect.AfterValueChanged += valueChangedHandler;

            if (_isSupportAdv)
            {
				IEnumParameter linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
				linkType.AfterValueChanged += LinkType_ValueChanged;
				LinkType_ValueChanged(linkType, EventArgs.Empty);
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			// Button states are recomputed from the current view before the handlers are detached.
			AdjustButtonsEnabled();
			EventHandler valueChangedHandler = OnParamValueChanged;
			m_ViewSelect.AfterValueChanged -= valueChangedHandler;

            if (_isSupportAdv)
            {
				// The link-type parameter is fetched again by key so the same handler can be
				// removed from it.
				IEnumParameter linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
				linkType.AfterValueChanged -= LinkType_ValueChanged;
			}
		}

		/// <summary>
		/// Re-reads the link type from the dictionary instead of using sender. The 70us RMS
		/// parameter is enabled only for Downlink; every other link type disables it.
		/// </summary>
		private void LinkType_ValueChanged(object sender, EventArgs e)
		{
			IEnumParameter linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
			if((LteLinkType)linkType.Value == LteLinkType.Downlink)
			{
				_power70usRMSTraceState.Enabled = true;
			}
			else
			{
				_power70usRMSTraceState.Enabled = false;
			}
		}

		private void OnParamValueChanged(object sender, EventArgs e)
		{
			AdjustButtonsEnabled();
		}

		/// <summary>
		/// RfEnvelope enables every trace parameter and RiseFall disables them. Any other view
		/// value leaves the current Enabled states unchanged.
		/// </summary>
		private void AdjustButtonsEnabled()
		{
			switch ((ViewSelect)m_ViewSelect.Value)
			{
				case ViewSelect.RfEnvelope:
					m_MinHoldState.Enabled = true;
					m_MaxHoldState.Enabled = true;
					if(_isSupportAdv)
					{
						_burstTraceState.Enabled = true;
						_power70usRMSTraceState.Enabled = true;
					}
					break;
				case ViewSelect.RiseFall:
					m_MinHoldState.Enabled = false;
					m_MaxHoldState.Enabled = false;
					if(_isSupportAdv)
					{
						_burstTraceState.Enabled = false;
						_power70usRMSTraceState.Enabled = false;
					}
					break;
			}
		}
	}



	/// <summary>
	/// X Scale
	/// </summary>
	public class XScalePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The four keys stay null if the constructor returns early on a wrong argument count.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _refValue = null;
		private IActiveFunctionSoftKeyInfo _scaleDiv = null;
		private IRotarySoftKeyInfo _refPosition = null;
		private IRotarySoftKeyInfo _autoScaling = null;
		/// <summary>
		/// Assigned with "as", so it is null when args[0] is not a PvTViewContainer.
		/// </summary>
		private PvTViewContainer _viewContainer = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public XScalePanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// Exactly one argument is required. Otherwise no keys are created and no initial
			// context update runs.
			if (args.Length != 1)
			{
				return;
			}

			this._viewContainer = args[0] as PvTViewContainer;
			this.InitializePanel();
			// The initial call binds the keys to the current view's parameters before any event
			// has fired.
			this.UpdateContext_TDLTE(this,EventArgs.Empty);
		}

		private void InitializePanel()
		{
			_refValue = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_refValue);
			_scaleDiv = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_scaleDiv);
			_refPosition = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_refPosition);
			_autoScaling = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_autoScaling);


			_refValue.ButtonStyle = ActiveFunctionStyle.OneInOneOut;
			_refValue.LabelText1 = "Ref Value";
			_refValue.Position = 0;

			_scaleDiv.ButtonStyle = ActiveFunctionStyle.OneInOneOut;
			_scaleDiv.LabelText1 = "Scale/Div";
			_scaleDiv.Position = 1;

			// Each label maps to an XRefPosition value, and Toggle style cycles through Left, Ctr
			// and Right.
			_refPosition.AddElement("Left", XRefPosition.Left);
			_refPosition.AddElement("Ctr", XRefPosition.Center);
			_refPosition.AddElement("Right", XRefPosition.Right);
			_refPosition.ButtonStyle = RotaryStyle.Toggle;
			_refPosition.LabelText1 = "Ref Position";
			_refPosition.Position = 2;

			// The On and Off labels are shown, while the state comes from the auto-scale boolean
			// parameter bound in UpdateContext_TDLTE.
			_autoScaling.AddElement("On", "Off");
			_autoScaling.ButtonStyle = RotaryStyle.List;
			_autoScaling.LabelText1 = "Auto Scaling";
			_autoScaling.Position = 3;

			Add(_refValue);
			Add(_scaleDiv);
			Add(_refPosition);
			Add(_autoScaling);

			// Lets the reference-value key become the current active function when the panel
			// context is activated.
			ActiveContext = SoftPanel_ActiveContext;

			Title = "X Scale";
		}

		/// <summary>
		/// One handler is attached to three sources: the view switch and each view's window focus.
		/// The keys are therefore rebound whenever the view or the focused window changes.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			IEnumParameter enumView;
			enumView = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			if (enumView != null)
			{
				enumView.AfterValueChanged += UpdateContext_TDLTE;
			}
			_viewContainer.RfEnvelopeView.WindowFocusChanged += UpdateContext_TDLTE;
			_viewContainer.RiseAndFallView.WindowFocusChanged += UpdateContext_TDLTE;

		}

		/// <summary>
		/// Each object is null-checked before detaching, so the method tolerates a missing
		/// container or view.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			IEnumParameter enumView;
			enumView = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			if (enumView != null)
			{
				enumView.AfterValueChanged -= UpdateContext_TDLTE;
			}
			if (_viewContainer != null)
			{
				if (_viewContainer.RfEnvelopeView != null)
				{
					_viewContainer.RfEnvelopeView.WindowFocusChanged -= UpdateContext_TDLTE;
				}
				if (_viewContainer.RiseAndFallView != null)
				{
					_viewContainer.RiseAndFallView.WindowFocusChanged -= UpdateContext_TDLTE;
				}
			}
		}

		/// <summary>
		/// The work is wrapped in a MethodInvoker and passed to the view container's
		/// SafeBeginInvoke rather than run directly in the event's caller.
		/// </summary>
		private void UpdateContext_TDLTE(object sender, EventArgs e)
		{
			this._viewContainer.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
			{
                // If the active function is editing the reference value or scale/div parameter
                // currently bound, it is cleared before those keys are rebound to another view's
                // parameters.
                if (SoftPanel != null && SoftPanel.ActiveFunction != null
                    && (SoftPanel.ActiveFunction.SelectedObject == _refValue.SelectedDataParameter
                        || SoftPanel.ActiveFunction.SelectedObject == _scaleDiv.SelectedDataParameter))
                {
                    SoftPanel.ActiveFunction.SelectedObject = null;
                }
				IEnumParameter enumView = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                if (enumView != null)
                {
                    // The parameter suffix is chosen from the view and the focused window:
                    // RfEnvelope with a ResultControl uses _RfEnv, and RiseFall with a rise or
                    // fall graph uses _Rise or _Fall. Every other combination hides the keys.
                    switch ((ViewSelect)enumView.Value)
                    {
                        case ViewSelect.RfEnvelope:
							if (this._viewContainer.RfEnvelopeView.CurrentWindow is ResultControl)
							{
								ITimeParameter tpRefLevel = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
								// Each parameter is bound only if it is found. A missing one
								// leaves its key bound to the parameter from the previous view.
								if (tpRefLevel != null)
								{
									_refValue.SelectedDataParameter = tpRefLevel;
								}
								ITimeParameter tpScale = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
								if (tpScale != null)
								{
									_scaleDiv.SelectedDataParameter = tpScale;
								}
								IEnumParameter epRefPosition = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
								if (epRefPosition != null)
								{
									_refPosition.SelectedEnumParameter = epRefPosition;
								}
								IBooleanParameter enumOutputResult = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
								if (enumOutputResult != null)
								{
									_autoScaling.SelectedBooleanParameter = enumOutputResult;
								}

								// The panel help context is 40680 in all three branches. The key
								// help contexts differ between RF envelope and rise/fall, and rise
								// and fall share theirs.
								this.HelpContext = 40680;
								this._refValue.HelpContext = 40681;
								this._scaleDiv.HelpContext = 40682;
								this._refPosition.HelpContext = 40683;
								this._autoScaling.HelpContext = 40684;
								this.KeyVisible(true);
							}
							else
							{
								// Any other window focused in the RF envelope view hides and
								// disables all four keys.
								this.KeyVisible(false);
							}
                            break;

                        case ViewSelect.RiseFall:
							if (this._viewContainer.RiseAndFallView.CurrentWindow is PvTRiseGraphControl)
							{
								ITimeParameter tpRefLevel = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
								if (tpRefLevel != null)
								{
									_refValue.SelectedDataParameter = tpRefLevel;
								}
								ITimeParameter tpScale = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
								if (tpScale != null)
								{
									_scaleDiv.SelectedDataParameter = tpScale;
								}
								IEnumParameter epRefPosition = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
								if (epRefPosition != null)
								{
									_refPosition.SelectedEnumParameter = epRefPosition;
								}
								IBooleanParameter enumOutputResult = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
								if (enumOutputResult != null)
								{
									_autoScaling.SelectedBooleanParameter = enumOutputResult;
								}
								this.HelpContext = 40680;
								this._refValue.HelpContext = 40717;
								this._scaleDiv.HelpContext = 40718;
								this._refPosition.HelpContext = 40719;
								this._autoScaling.HelpContext = 40720;
								this.KeyVisible(true);
							}
							else if (this._viewContainer.RiseAndFallView.CurrentWindow is PvTFallGraphControl)
							{
								ITimeParameter tpRefLevel = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
								if (tpRefLevel != null)
								{
									_refValue.SelectedDataParameter = tpRefLevel;
								}
								ITimeParameter tpScale = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
								if (tpScale != null)
								{
									_scaleDiv.SelectedDataParameter = tpScale;
								}
								IEnumParameter epRefPosition = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
								if (epRefPosition != null)
								{
									_refPosition.SelectedEnumParameter = epRefPosition;
								}
								IBooleanParameter enumOutputResult = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
								if (enumOutputResult != null)
								{
									_autoScaling.SelectedBooleanParameter = enumOutputResult;
								}
								this.HelpContext = 40680;
								this._refValue.HelpContext = 40717;
								this._scaleDiv.HelpContext = 40718;
								this._refPosition.HelpContext = 40719;
								this._autoScaling.HelpContext = 40720;
								this.KeyVisible(true);
							}
							else
							{
								this.KeyVisible(false);
							}
                            break;

                        default:
                            this.KeyVisible(false);
                            break;
                    }
                }
            }));
		}

		/// <summary>
		/// Keeps Visible and Enabled equal on all four keys, so a hidden key is also disabled.
		/// </summary>
		private void KeyVisible(bool isVisible)
		{
			this._refValue.Visible = isVisible;
			this._refValue.Enabled = isVisible;
			this._scaleDiv.Visible = isVisible;
			this._scaleDiv.Enabled = isVisible;
			this._refPosition.Visible = isVisible;
			this._refPosition.Enabled = isVisible;
			this._autoScaling.Visible = isVisible;
			this._autoScaling.Enabled = isVisible;
		}

		/// <summary>
		/// Ignores events that are not ActiveContextEventArgs and returns to a previous context.
		/// Only a fresh activation makes the reference-value key the current active function.
		/// </summary>
		private void SoftPanel_ActiveContext(object sender, EventArgs e)
		{
			ActiveContextEventArgs eventArgs = e as ActiveContextEventArgs;
			if ((eventArgs != null) && !eventArgs.IsPrevious)
			{
				// Assigns null when the key's soft key is not an ActiveFunctionButton.
				SoftPanel.CurrentActiveFunction = _refValue.SoftKey as ActiveFunctionButton;
			}
		}
	}
}
