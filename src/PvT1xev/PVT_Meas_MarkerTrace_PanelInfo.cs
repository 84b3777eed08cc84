/*
 * Builds two softkey menus for the PvT measurement. The first is a trace panel with On/Off keys
 * for two hold-state booleans. The second is an X-scale panel whose four keys are rebound to
 * different data-dictionary parameters, depending on the selected view and on which graph window
 * has focus. TraceDetectorPanelInfo binds its keys once, when it is built. XScalePanelInfo binds
 * in its constructor and again on each view-selection or window-focus change while subscribed
 * through ConnectEvents. When no matching graph has focus, the X-scale keys are hidden and
 * disabled instead of bound.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.PvT1xev
{
	/// <summary>
	/// Trace detector softpanel with the Max Hold and Min Hold trace keys
	/// </summary>
	internal class TraceDetectorPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Bound to "PVT_MaxHoldState"; choosing On or Off on the key sets that boolean.
		/// </summary>
		private IRotarySoftKeyInfo m_MaxHoldTrace_Btn;
		private IRotarySoftKeyInfo m_MinHoldTrace_Btn;

		public TraceDetectorPanelInfo(IDataDictionary data)
			: base(data)
		{
			// The keys are built and bound once here and are not rebound later.
			AddKeys();
		}

		private void AddKeys()
		{
			Title = ResourceCatalog.SoftpanelResources.TraceDetector;
			Name = ResourceCatalog.SoftpanelResources.TraceDetector;

			m_MaxHoldTrace_Btn = AddRotaryKey(ResourceCatalog.SoftpanelResources.MaxHoldTrace);
			m_MaxHoldTrace_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MaxHoldState");

			m_MinHoldTrace_Btn = AddRotaryKey(ResourceCatalog.SoftpanelResources.MinHoldTrace);
			m_MinHoldTrace_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MinHoldState");

			HelpContext = 28824;
			m_MaxHoldTrace_Btn.HelpContext = 28825;
			m_MinHoldTrace_Btn.HelpContext = 28826;
		}

		/// <summary>
		/// Creates a two-choice On/Off rotary key labelled with the given name and adds it to this
		/// panel. It returns the key so the caller can bind a parameter and set a help context.
		/// </summary>
		private IRotarySoftKeyInfo AddRotaryKey(string name)
		{
			IRotarySoftKeyInfo key = null;
			// key is null at this point, so only its declared type can steer which kind of key the
			// factory creates.
			key = SoftKeyInfoFactory.CreateInstance(key);
			key.Name = name;
			key.SetMultilineLabels(name);
			key.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
			Add(key);
			return key;
		}
	}

	/// <summary>
	/// X scale softpanel for the RF Envelope and Rise/Fall views
	/// </summary>
	public class XScalePanelInfo : SoftPanelInfo
	{
		#region RfEnvelope and RiseAndFall Fields
		/// <summary>
		/// The reference value and scale-per-division keys. UpdateContext rebinds them to a time
		/// parameter belonging to the current view.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _refValue;
		private IActiveFunctionSoftKeyInfo _scaleDiv;
		private IRotarySoftKeyInfo _refPosition;
		private IRotarySoftKeyInfo _autoScaling;

		/// <summary>
		/// Holds the two views whose current window decides which parameter set is bound; it is
		/// taken from args[0].
		/// </summary>
		private PvTViewContainer _viewContainer;
		/// <summary>
		/// The "ViewSwitch" selection, whose value chooses the branch in UpdateContext.
		/// </summary>
		private IEnumParameter _viewSelection;
		#endregion

		#region RfEnvelope and RiseAndFall Constructors
		public XScalePanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// args must carry the view container first; because of as, any other object leaves
			// this field null.
			_viewContainer = args[0] as PvTViewContainer;
			_viewSelection = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

			InitializePanel();

			// Binds the keys immediately, so the panel shows the right parameters before any view
			// or focus event arrives.
			UpdateContext(this, EventArgs.Empty);
		}
		#endregion

		#region RfEnvelope and RiseAndFall Private Methods
		// The code that initializes all the softkey members and property values
		private void InitializePanel()
		{
			_refValue = SoftKeyInfoFactory.CreateInstance(_refValue);
			_scaleDiv = SoftKeyInfoFactory.CreateInstance(_scaleDiv);
			_refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
			_autoScaling = SoftKeyInfoFactory.CreateInstance(_autoScaling);

			// Init

			_refValue.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RefValue);
			// Positions 0 to 3 fix the key order: reference value, scale per division, reference
			// position, auto scaling.
			_refValue.Position = 0;

			_scaleDiv.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ScalePerDiv);
			_scaleDiv.Position = 1;

			// Each choice pairs a label with an XRefPosition value for the enum parameter that
			// UpdateContext binds later.
			_refPosition.AddElement(ResourceCatalog.SoftpanelResources.Left, XRefPosition.Left);
			_refPosition.AddElement(ResourceCatalog.SoftpanelResources.Center, XRefPosition.Center);
			_refPosition.AddElement(ResourceCatalog.SoftpanelResources.Right, XRefPosition.Right);
			_refPosition.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ReferencePosition);
			_refPosition.Position = 2;

			_autoScaling.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
			_autoScaling.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AutoScaling);
			_autoScaling.Position = 3;

			Add(_refValue);
			Add(_scaleDiv);
			Add(_refPosition);
			Add(_autoScaling);

			// Makes SoftPanel_ActiveContext run when this panel becomes active.
			ActiveContext = new EventHandler(SoftPanel_ActiveContext);

			Title = ResourceCatalog.SoftpanelResources.XScaleTitle;
		}
		#endregion

		#region RfEnvelope and RiseAndFall Protected Methodss
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			_viewSelection.AfterValueChanged += new EventHandler(UpdateContext);
			// Either view may be absent, so only existing views are subscribed. DisconnectEvents
			// makes the same checks when unsubscribing.
			if (_viewContainer.RfEnvelopeView != null)
			{
				_viewContainer.RfEnvelopeView.WindowFocusChanged += new EventHandler(UpdateContext);
			}
			if (_viewContainer.RiseAndFallView != null)
			{
				_viewContainer.RiseAndFallView.WindowFocusChanged += new EventHandler(UpdateContext);
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			// A new delegate for the same method on the same object compares equal to the one
			// added in ConnectEvents, so this removes it.
			_viewSelection.AfterValueChanged -= new EventHandler(UpdateContext);
			if (_viewContainer.RfEnvelopeView != null)
			{
				_viewContainer.RfEnvelopeView.WindowFocusChanged -= new EventHandler(UpdateContext);
			}
			if (_viewContainer.RiseAndFallView != null)
			{
				_viewContainer.RiseAndFallView.WindowFocusChanged -= new EventHandler(UpdateContext);
			}
		}
		#endregion

		#region RfEnvelope and RiseAndFall Event Handlers
		/// <summary>
		/// Update the softpanel contents to display values for the intended view
		/// </summary>
		private void UpdateContext(object sender, EventArgs e)
		{
			// The rebinding is queued through ControlsHelper.SafeBeginInvoke on the view container
			// instead of running inline in the event handler.
			ControlsHelper.SafeBeginInvoke(_viewContainer,
				delegate
				{
					if (SoftPanel != null)
					{
						// If the active function is editing the reference value or scale parameter
						// that is about to be replaced, it is deselected first. This keeps it from
						// pointing at the previous view's parameter.
						if (((Agilent.SA.AppCommon.SoftPanel)(this.SoftPanel)).ActiveFunction != null)
						{
							if (((Agilent.SA.AppCommon.SoftPanel)(this.SoftPanel)).ActiveFunction.SelectedObject == _refValue.SelectedDataParameter ||
								(((Agilent.SA.AppCommon.SoftPanel)(this.SoftPanel)).ActiveFunction.SelectedObject == _scaleDiv.SelectedDataParameter))
							{
								((Agilent.SA.AppCommon.SoftPanel)(this.SoftPanel)).ActiveFunction.SelectedObject = null;
							}
						}
					}

					// Each case binds all four keys to one parameter set (suffix _RfEnv,
					// _RfEnvRegion, _Rise or _Fall) and sets the help contexts, but only when the
					// expected graph window has focus. Otherwise KeyVisible(false) hides the keys.
					// For example, view RISE with the RF envelope graph focused binds the
					// _RfEnvRegion set.
					switch ((ViewSelect)_viewSelection.Value)
					{
						case ViewSelect.RFEnvelope:
						// Any view value not listed in the other cases is handled the same way as
						// RFEnvelope.
						default:
							if ((_viewContainer.RfEnvelopeView.CurrentWindow is PvTRfEnvelopeGraphControl) == true)
							{
								ITimeParameter refLevelRfEnv = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv"); 
								_refValue.SelectedDataParameter = refLevelRfEnv as IParameter;

								ITimeParameter scaleDivRfEnv = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
								_scaleDiv.SelectedDataParameter = scaleDivRfEnv as IParameter;

								IEnumParameter refPositionRfEnv = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");

								_refPosition.SelectedEnumParameter = refPositionRfEnv;

								IBooleanParameter autoScaling = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");

								_autoScaling.SelectedBooleanParameter = autoScaling;

								HelpContext = 28803;
								_refValue.HelpContext = 28805;
								_scaleDiv.HelpContext = 28810;
								_refPosition.HelpContext = 28815;
								_autoScaling.HelpContext = 28820;

								KeyVisible(true);
							}
							else
							{
								KeyVisible(false);
							}
							break;
						// These five views share the region parameter set, and like the RFEnvelope
						// case they test the window of RfEnvelopeView.
						case ViewSelect.RISE:
						case ViewSelect.FALL:
						case ViewSelect.RISE_REGION:
						case ViewSelect.FALL_REGION:
						case ViewSelect.RFEnvelopeRegion:
							if ((_viewContainer.RfEnvelopeView.CurrentWindow is PvTRfEnvelopeGraphControl) == true)
							{
								ITimeParameter refLevelRfEnvReigion = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnvRegion");
								_refValue.SelectedDataParameter = refLevelRfEnvReigion as IParameter;

								ITimeParameter scaleDivRfEnvRegion = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnvRegion");
								_scaleDiv.SelectedDataParameter = scaleDivRfEnvRegion as IParameter;

								IEnumParameter refPositionRfEnvRegion = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnvRegion");

								_refPosition.SelectedEnumParameter = refPositionRfEnvRegion;

								IBooleanParameter autoScalingInRfEnvRegion = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnvRegion");

								_autoScaling.SelectedBooleanParameter = autoScalingInRfEnvRegion;

								HelpContext = 28803;
								_refValue.HelpContext = 28808;
								_scaleDiv.HelpContext = 28813;
								_refPosition.HelpContext = 28818;
								_autoScaling.HelpContext = 28823;

								KeyVisible(true);
							}
							else
							{
								KeyVisible(false);
							}
							break;
						// Here the current window of the rise-and-fall view picks the set. The
						// rise graph binds PVT_XRefLevel_Rise and its sibling parameters, the fall
						// graph binds the _Fall ones, and any other window hides the keys.
						case ViewSelect.dBRFEnv_With_Rise:
							if ((_viewContainer.RiseAndFallView.CurrentWindow is PvTRiseGraphControl) == true)
							{
								ITimeParameter refLevelRise = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
								_refValue.SelectedDataParameter = refLevelRise as IParameter;

								ITimeParameter scaleDivRise = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
								_scaleDiv.SelectedDataParameter = scaleDivRise as IParameter;

								IEnumParameter refPositionRise = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");

								_refPosition.SelectedEnumParameter = refPositionRise;

								IBooleanParameter autoScalingInRise = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");

								_autoScaling.SelectedBooleanParameter = autoScalingInRise;

								HelpContext = 28803;
								_refValue.HelpContext = 28806;
								_scaleDiv.HelpContext = 28811;
								_refPosition.HelpContext = 28816;
								_autoScaling.HelpContext = 28821;

								KeyVisible(true);
							}
							else if ((_viewContainer.RiseAndFallView.CurrentWindow is PvTFallGraphControl) == true)
							{
								ITimeParameter refLevelFall = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
								_refValue.SelectedDataParameter = refLevelFall as IParameter;

								ITimeParameter scaleDivFall = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
								_scaleDiv.SelectedDataParameter = scaleDivFall as IParameter;

								IEnumParameter refPositionFall = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");

								_refPosition.SelectedEnumParameter = refPositionFall;

								IBooleanParameter autoScalingInFall = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");

								_autoScaling.SelectedBooleanParameter = autoScalingInFall;

								HelpContext = 28803;
								_refValue.HelpContext = 28807;
								_scaleDiv.HelpContext = 28812;
								_refPosition.HelpContext = 28817;
								_autoScaling.HelpContext = 28822;

								KeyVisible(true);
							}
							else
							{
								KeyVisible(false);
							}
							break;
					}
				});
		}

		/// <summary>
		/// Visibility and enabled state change together for all four keys, so a hidden key is never
		/// left enabled.
		/// </summary>
		private void KeyVisible(bool isVisible)
		{
			_refValue.Visible = isVisible;
			_refValue.Enabled = isVisible;
			_scaleDiv.Visible = isVisible;
			_scaleDiv.Enabled = isVisible;
			_refPosition.Visible = isVisible;
			_refPosition.Enabled = isVisible;
			_autoScaling.Visible = isVisible;
			_autoScaling.Enabled = isVisible;
		}

		/// <summary>
		/// Modified for Softkeys with Nested Structure
		/// This ActiveContext event will fire when keys are pressed
		/// from a different current menu to this one, e.g. from Settings menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SoftPanel_ActiveContext(object sender, EventArgs e)
		{
			// Arguments of any other type are ignored. IsPrevious false means the panel was
			// entered rather than returned to, and only then is the reference value key made the
			// current active function.
			ActiveContextEventArgs softkeyEvent = e as ActiveContextEventArgs;

			if (softkeyEvent != null && softkeyEvent.IsPrevious == false)
			{
				((Agilent.SA.AppCommon.SoftPanel)(this.SoftPanel)).CurrentActiveFunction = _refValue.SoftKey as ActiveFunctionButton;
			}
		}
		#endregion
	}
}
