/*
 * Drives the amplitude Y-scale softkeys of the PvT measurement so that they always edit the scale
 * of the graph now being viewed. The constructor takes the view container from the arguments and
 * does a first UpdateContext. After ConnectEvents runs, any change of the ViewSwitch parameter or
 * of window focus in the RF envelope or rise/fall view calls UpdateContext again. UpdateContext
 * picks the parameter set that matches the view and the focused graph, then binds the four keys to
 * it. When the focused window has no matching graph, KeyVisible hides and disables all four keys.
 */
#region Using directives
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
#endregion

namespace Agilent.SA.Measurements.PvT1xev
{
    public class PvTAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {

		/// <summary>
		/// Supplies the RF envelope and rise/fall views whose current window decides which
		/// parameter set the keys are bound to. UpdateContext also dispatches its work against this
		/// container.
		/// </summary>
		private PvTViewContainer _viewContainer;
		/// <summary>
		/// The ViewSwitch parameter. Its value chooses the case in UpdateContext, and its
		/// AfterValueChanged event triggers a rebinding.
		/// </summary>
		private IEnumParameter _viewSelection;

        /// <summary>
        /// Overriden base constructor.
        /// </summary>
        /// <param name="dic">the current, corresponding measurement's data dictionary</param>
		/// <param name="args">the param array containing unique argument including viewContainer, </param>
        public PvTAmplitudeYScalePanelInfo(IDataDictionary dic, Object[] args)
            : base(dic, args)
        {
			// Both fields must be set before UpdateContext runs, because it reads them. The cast
			// throws when args is empty or args[0] is not a PvTViewContainer.
			_viewSelection = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			_viewContainer = (PvTViewContainer)args[0];
			UpdateContext(this, EventArgs.Empty);
		}

        /// <summary>
        /// Left empty and does not call base, so no base Initialize work runs from this override.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Creates the amplitude y scale panel content.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // Only these four keys are created. UpdateContext and KeyVisible expect all four to
            // exist.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// Create the reference position.
        /// </summary>
        override protected void CreateAndInitRefPos()
        {
            // Create the reference position soft key
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
 			// The Top, Center and Bottom choices below map labels to YRefPosition values. The key
 			// is bound to an actual parameter later, in UpdateContext.
 			_refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.None;
            _refPosition.Name = SoftpanelResources.ReferencePosition;
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement(SoftpanelResources.Top, YRefPosition.Top);
            _refPosition.AddElement(SoftpanelResources.Center, YRefPosition.Center);
            _refPosition.AddElement(SoftpanelResources.Bottom, YRefPosition.Bottom);
        }


		#region Event Handlers

		/// <summary>
		/// Connect events.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			// Each subscription is paired with a matching removal in DisconnectEvents. The removal
			// works because a new delegate for the same method and target compares equal to this
			// one.
			_viewSelection.AfterValueChanged += new EventHandler(UpdateContext);
			// The view handlers are attached only when the view exists. DisconnectEvents applies
			// the same null checks so that attach and detach stay paired.
			if (_viewContainer.RfEnvelopeView != null)
			{
				_viewContainer.RfEnvelopeView.WindowFocusChanged += new EventHandler(UpdateContext);
			}
			if (_viewContainer.RiseAndFallView != null)
			{
				_viewContainer.RiseAndFallView.WindowFocusChanged += new EventHandler(UpdateContext);
			}
		}

		/// <summary>
		/// Disconnect events.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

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

		/// <summary>
		/// Passes the rebinding to ControlsHelper.SafeBeginInvoke with the view container, so the
		/// control work is dispatched against that container instead of running directly in the
		/// event raiser. The same handler serves the constructor, the ViewSwitch changes and both
		/// focus events, so sender and e are ignored.
		/// </summary>
		private void UpdateContext(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(_viewContainer, new MethodInvoker(delegate
			{
				switch ((ViewSelect)_viewSelection.Value)
				{
					// Any ViewSelect value without its own case also lands here and gets the
					// whole-burst RF envelope parameters.
					case ViewSelect.BurstRfEnv_Stacked:
					default:
						{
							// The keys are bound only while the RF envelope view's current window
							// is its graph control. Any other window hides and disables them.
							if (_viewContainer.RfEnvelopeView.CurrentWindow is PvTRfEnvelopeGraphControl)
							{
								// Ref value
								IAmplitudeParameter refValueParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
								_refValue.SelectedDataParameter = refValueParameter;

								// Scale-per-div
								IRelativeAmplitudeParameter scalePerDivParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
								_scalePerDiv.SelectedDataParameter = scalePerDivParameter;

								// Ref position
								IEnumParameter refPosParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
								_refPosition.SelectedEnumParameter = refPosParameter;

								// Auto scaling
								IBooleanParameter autoScalingParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
								_autoScaling.SelectedBooleanParameter = autoScalingParameter;

								// Help context
								this.HelpContext = 28773;
								_refValue.HelpContext = 28775;
								_scalePerDiv.HelpContext = 28781;
								_refPosition.HelpContext = 28789;
								_autoScaling.HelpContext = 28794;

								KeyVisible(true);
							}
							else
							{
								KeyVisible(false);
							}

							break;
						}
					// All five region views share one parameter set. For example, ViewSwitch =
					// BurstRfEnvelope_RegionC with the envelope graph focused binds the keys to
					// the PVT_*_RfEnvRegion parameters and shows them.
					case ViewSelect.BurstRfEnvelope_RegionA:
					case ViewSelect.BurstRfEnvelope_RegionB:
					case ViewSelect.BurstRfEnvelope_RegionC:
					case ViewSelect.BurstRfEnvelope_RegionD:
					case ViewSelect.BurstRfEnvelope_RegionE:
						{
							if (_viewContainer.RfEnvelopeView.CurrentWindow is PvTRfEnvelopeGraphControl)
							{
								// Ref value
								IAmplitudeParameter refValueParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_RfEnvRegion");
								_refValue.SelectedDataParameter = refValueParameter;

								// Scale-per-div
								IRelativeAmplitudeParameter scalePerDivParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_RfEnvRegion");
								_scalePerDiv.SelectedDataParameter = scalePerDivParameter;

								// Ref position
								IEnumParameter refPosParameter = _dataDictionary.SafeGet<IEnumParameter>("PVT_YRefPosition_RfEnvRegion");
								_refPosition.SelectedEnumParameter = refPosParameter;

								// Auto scaling
								IBooleanParameter autoScalingParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnvRegion");
								_autoScaling.SelectedBooleanParameter = autoScalingParameter;

								// Help context
								this.HelpContext = 28773;
								_refValue.HelpContext = 28778;
								_scalePerDiv.HelpContext = 28784;
								_refPosition.HelpContext = 28792;
								_autoScaling.HelpContext = 28797;

								KeyVisible(true);
							}
							else
							{
								KeyVisible(false);
							}

							break;
						}
					// The focused window of the rise/fall view picks the Rise or the Fall
					// parameter set. A window that is neither graph hides and disables the keys.
					case ViewSelect.BurstRiseFall:
						{
							if (_viewContainer.RiseAndFallView.CurrentWindow is PvTRiseGraphControl)
							{
								// Ref value
								IAmplitudeParameter refValueParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
								_refValue.SelectedDataParameter = refValueParameter;

								// Scale-per-div
								IRelativeAmplitudeParameter scalePerDivParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
								_scalePerDiv.SelectedDataParameter = scalePerDivParameter;

								// Ref position
								IEnumParameter refPosParameter = _dataDictionary.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
								_refPosition.SelectedEnumParameter = refPosParameter;

								// Auto scaling
								IBooleanParameter autoScalingParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
								_autoScaling.SelectedBooleanParameter = autoScalingParameter;

								// Help context
								this.HelpContext = 28773;
								_refValue.HelpContext = 28776;
								_scalePerDiv.HelpContext = 28782;
								_refPosition.HelpContext = 28790;
								_autoScaling.HelpContext = 28795;

								KeyVisible(true);
							}
							else if (_viewContainer.RiseAndFallView.CurrentWindow is PvTFallGraphControl)
							{
								// Ref value
								IAmplitudeParameter refValueParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
								_refValue.SelectedDataParameter = refValueParameter;

								// Scale-per-div
								IRelativeAmplitudeParameter scalePerDivParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
								_scalePerDiv.SelectedDataParameter = scalePerDivParameter;

								// Ref position
								IEnumParameter refPosParameter = _dataDictionary.SafeGet<IEnumParameter>("PVT_YRefPosition_Fall");
								_refPosition.SelectedEnumParameter = refPosParameter;

								// Auto scaling
								IBooleanParameter autoScalingParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
								_autoScaling.SelectedBooleanParameter = autoScalingParameter;

								// Help context
								this.HelpContext = 28773;
								_refValue.HelpContext = 28777;
								_scalePerDiv.HelpContext = 28783;
								_refPosition.HelpContext = 28791;
								_autoScaling.HelpContext = 28796;

								KeyVisible(true);
							}
							else
							{
								KeyVisible(false);
							}

							break;
						}
				}
			
			}
			));
		}

		/// <summary>
		/// Sets Visible and Enabled together on each key, so a hidden key can never still be
		/// enabled.
		/// </summary>
		private void KeyVisible(bool isVisible)
		{
			_refValue.Visible = isVisible;
			_refValue.Enabled = isVisible;
			_scalePerDiv.Visible = isVisible;
			_scalePerDiv.Enabled = isVisible;
			_refPosition.Visible = isVisible;
			_refPosition.Enabled = isVisible;
			_autoScaling.Visible = isVisible;
			_autoScaling.Enabled = isVisible;			
		}

		#endregion
	}
}
