/*
 * Controls the Y-axis amplitude keys of the WLAN PvT measurement: reference value, scale per
 * division, reference position and auto scaling. It rebinds these keys to the parameters of
 * whichever PvT graph is current. ConnectEvents hooks UpdateContext to three events: ViewSwitch
 * changes, the container showing a view, and the current ResultsView changing its active window.
 * Each UpdateContext call first moves the window handler with HookResultsView. It then hands a
 * step to the container that reads ViewSwitch and the current window to choose parameter names,
 * help contexts and key visibility. _eventsConnected and _subscribedView are shared between the
 * event methods and HookResultsView.
 */
namespace Agilent.SA.Measurements.WlanPvT
{
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using System;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;

    public class PvTWlanAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Supplies the current view and the two PvT views. It is null unless the constructor got
        /// exactly one PvTViewContainer, and then UpdateContext and the view hooks do nothing.
        /// </summary>
        private PvTViewContainer _viewContainer;
        /// <summary>
        /// The ResultsView whose ActiveResultWindowChanged event currently holds UpdateContext, or
        /// null if none does. Only HookResultsView changes it, which keeps at most one such
        /// subscription alive.
        /// </summary>
        private ResultsView _subscribedView;
        /// <summary>
        /// True between ConnectEvents and DisconnectEvents. HookResultsView subscribes to a view
        /// only while this is set.
        /// </summary>
        private bool _eventsConnected;
             
        public PvTWlanAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
                : base(dic, args)
        {
            // Only a single PvTViewContainer argument is accepted. With any other argument the keys
            // keep no parameters, and UpdateContext does nothing.
            if (args.Length != 1)
            {
                return;
            }
            this._viewContainer = args[0] as PvTViewContainer;
            if (this._viewContainer == null)
            {
                return;
            }
            // Binds the keys for the current view right away. Events are not connected yet, so the
            // HookResultsView call inside subscribes to nothing.
            this.UpdateContext(this, EventArgs.Empty);
        }

        /// <summary>
        /// The empty override replaces the base Initialize step, so it does nothing for this panel.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Creates the four keys that UpdateContext later rebinds and KeyVisible shows or hides.
        /// The reference-position key is built by this class's own override below.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            this.CreateAndInitRefValue();
            this.CreateAndInitDivValue();
            this.CreateAndInitRefPos();
            this.CreateAndInitAutoScaling();           
        }

        /// <summary>
        /// Reference position is a rotary key with three choices. Its enum parameter and help
        /// context are left unset here and are assigned per view by UpdateContext.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            this._refPosition = SoftKeyInfoFactory.CreateInstance(this._refPosition);
            this._refPosition.LabelText1 = ResourceCatalog.SoftpanelResources.ReferencePosition;

            this._refPosition.ButtonStyle = RotaryStyle.AdjustAfterPress;
            this._refPosition.Enabled = true;
            this._refPosition.KeyState = SoftKeyStates.None;
            this._refPosition.Name = "_refPosition";
            this._refPosition.UserEnabled = false;
            this._refPosition.Visible = true;
            this._refPosition.AddElement(ResourceCatalog.SoftpanelResources.Top, YRefPosition.Top);
            this._refPosition.AddElement(ResourceCatalog.SoftpanelResources.Center, YRefPosition.Center);
            this._refPosition.AddElement(ResourceCatalog.SoftpanelResources.Bottom, YRefPosition.Bottom);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter viewSwitch = this._dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewSwitch != null)
            {
                // A change of view selection reruns UpdateContext, which picks the parameter set
                // for the new view.
                viewSwitch.AfterValueChanged += this.UpdateContext;
            }
            // This must be set before HookResultsView runs, because that method subscribes to the
            // view only while the flag is true.
            this._eventsConnected = true;

            if (this._viewContainer != null)
            {
                // The view current at connect time is subscribed. The container shows a newly
                // switched view later, so each view it shows rebinds the keys and moves the handler.
                this.HookResultsView();
                this._viewContainer.ActiveViewDisplayed += this.UpdateContext;
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents. The window handler is removed from the view it was last moved to.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter viewSwitch = this._dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewSwitch != null)
            {
                viewSwitch.AfterValueChanged -= this.UpdateContext;
            }
            // Cleared before HookResultsView so that call finds no target view, removes the
            // handler from _subscribedView and resets it to null.
            this._eventsConnected = false;

            if (this._viewContainer != null)
            {
                this._viewContainer.ActiveViewDisplayed -= this.UpdateContext;
                this.HookResultsView();
            }
        }

        /// <summary>
        /// Keeps the window handler on the view that is current while the events are connected,
        /// and on no view otherwise.
        /// </summary>
        private void HookResultsView()
        {
            // The target is null when events are disconnected, when there is no container, or when
            // the current view is not a ResultsView. Example: if view A holds the handler and B
            // becomes current, the handler leaves A and joins B. A second call with B still
            // current returns at the equality check, so the handler is never added twice.
            ResultsView current = this._eventsConnected && this._viewContainer != null ? this._viewContainer.CurrentView as ResultsView : null;
            if (current == this._subscribedView)
                return;
            if (this._subscribedView != null)
                this._subscribedView.ActiveResultWindowChanged -= this.UpdateContext;
            this._subscribedView = current;
            if (current != null)
                current.ActiveResultWindowChanged += this.UpdateContext;
        }

        /// <summary>
        /// A key is rebound only when its name resolves to a parameter of the expected type. A
        /// failed lookup leaves that key bound to the parameter it had before, such as the Rise
        /// parameter after a switch to Fall.
        /// </summary>
        private void SetSelectedParameters(string refval_key,
                                                string scaledive_key,
                                                string refpos_key,
                                                string autoscale_key)
        {
            IAmplitudeParameter refval = this._dataDictionary.SafeGet<IAmplitudeParameter>(refval_key);
            if (refval != null)
            {
                this._refValue.SelectedDataParameter = refval;
            }

            IRelativeAmplitudeParameter scale = this._dataDictionary.SafeGet<IRelativeAmplitudeParameter>(scaledive_key);
            if (scale != null)
            {
                this._scalePerDiv.SelectedDataParameter = scale;
            }

            IEnumParameter refpos = this._dataDictionary.SafeGet<IEnumParameter>(refpos_key);
            if (refpos != null)
            {
                this._refPosition.SelectedEnumParameter = refpos;
            }

            IBooleanParameter autoscale = this._dataDictionary.SafeGet<IBooleanParameter>(autoscale_key);
            if (autoscale != null)
            {
                this._autoScaling.SelectedBooleanParameter = autoscale;
            }
        }

        private void UpdateContext(object sender, EventArgs e)
        {
            if (this._viewContainer == null) { return; }
            // Runs inline so the window handler follows the current view before the key update is
            // handed off.
            this.HookResultsView();
            // The view lookup and key changes are passed to the container's SafeBeginInvoke
            // instead of running directly inside the raising event.
            this._viewContainer.SafeBeginInvoke(() =>
            {
                var viewSelect = this._dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                if (viewSelect == null) { return; } // If the parameter is unavailable, nothing to do here!

                // The ViewSwitch value picks the parameter set. Any value other than the two
                // handled views hides the keys.
                switch ((ViewSelect)viewSelect.Value)
                {
                    case ViewSelect.RFEnvelope:
                        // The keys apply only when the RF envelope view's current window is a
                        // ResultControl. Any other window hides them.
                        if (this._viewContainer.RfEnvelopeView.CurrentWindow is ResultControl)
                        {
                            this.SetSelectedParameters(
                                refval_key: "PVT_YRefLevel_RfEnv",
                                scaledive_key: "YScalePerDiv",
                                refpos_key: "PVT_YRefPosition_RfEnv",
                                autoscale_key: "PVT_YAutoScale_RfEnv");
                            this.HelpContext = 46001;
                            this._refValue.HelpContext = 46002;
                            this._scalePerDiv.HelpContext = 46004;
                            this._refPosition.HelpContext = 46006;
                            this._autoScaling.HelpContext = 46008;
                            this.KeyVisible(true);
                        }
                        else
                        {
                            this.KeyVisible(false);
                        }
                        break;

                    case ViewSelect.RiseAndFall:
                        // Rise and fall graphs share one view. The current window picks the Rise
                        // or Fall parameter names, and both use the same help contexts.
                        if (((ResultsView)this._viewContainer.RiseAndFallView).CurrentWindow
                                is PvTRiseGraphControl)
                        {
                            this.SetSelectedParameters(
                                refval_key: "PVT_YRefLevel_Rise",
                                scaledive_key: "PVT_YScalePerDiv_Rise",
                                refpos_key: "PVT_YRefPosition_Rise",
                                autoscale_key: "PVT_YAutoScale_Rise");
                            this.HelpContext = 46001;
                            this._refValue.HelpContext = 46003;
                            this._scalePerDiv.HelpContext = 46005;
                            this._refPosition.HelpContext = 46007;
                            this._autoScaling.HelpContext = 46009;
                            this.KeyVisible(true);
                        }
                        else if (((ResultsView)this._viewContainer.RiseAndFallView).CurrentWindow
                                is PvTFallGraphControl)
                        {
                            this.SetSelectedParameters(
                                refval_key: "PVT_YRefLevel_Fall",
                                scaledive_key: "PVT_YScalePerDiv_Fall",
                                refpos_key: "PVT_YRefPosition_Fall",
                                autoscale_key: "PVT_YAutoScale_Fall");
                            this.HelpContext = 46001;
                            this._refValue.HelpContext = 46003;
                            this._scalePerDiv.HelpContext = 46005;
                            this._refPosition.HelpContext = 46007;
                            this._autoScaling.HelpContext = 46009;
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

                if (this.SoftPanel != null)
                {
                    // Writes the active function back unchanged so its setter runs again against
                    // the rebound keys.
                    this.SoftPanel.CurrentActiveFunction = this.SoftPanel.CurrentActiveFunction;
                }
            });
        }

        /// <summary>
        /// Enabled always follows Visible. KeyState is reset to None only for the reference value
        /// and scale keys; the other two keep their state.
        /// </summary>
        private void KeyVisible(bool isVisible)
        {
            this._refValue.Visible = isVisible;
            this._refValue.Enabled = isVisible;
            this._refValue.KeyState = SoftKeyStates.None;
            this._scalePerDiv.Visible = isVisible;
            this._scalePerDiv.Enabled = isVisible;
            this._scalePerDiv.KeyState = SoftKeyStates.None;
            this._refPosition.Visible = isVisible;
            this._refPosition.Enabled = isVisible;
            this._autoScaling.Visible = isVisible;
            this._autoScaling.Enabled = isVisible;
        }
    }
}
