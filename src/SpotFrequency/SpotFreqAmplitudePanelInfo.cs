/*
 * Builds the amplitude soft panel for the spot frequency measurement and re-points its reference
 * value, scale-per-division and auto-scaling keys at whichever result window is current. The
 * constructor takes the view container from args[0]. ConnectEvents subscribes to that container's
 * window-change event and runs the handler once at once, and DisconnectEvents removes the same
 * handler. Each run picks a parameter set and help contexts for the current window type, or hides
 * the three keys. The attenuation key branches to the spot frequency attenuation panel.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.SpotFrequency
{
    public class SpotFreqAmplitudePanelInfo : AmplitudeYScalePanelInfo
    {
        private SpotFrequencyViewContainer _viewContainer;
        /// <summary>
        /// Held in a field so that ConnectEvents and DisconnectEvents add and remove one delegate
        /// instance.
        /// </summary>
        private EventHandler _targetWindowHandler;

        public SpotFreqAmplitudePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args[0] must be a SpotFrequencyViewContainer, otherwise the cast throws during
            // construction.
            _viewContainer = (SpotFrequencyViewContainer)args[0];
            _targetWindowHandler = new EventHandler(TargetWindowChanged);
        }

        protected override void Initialize()
        {
            // The attenuation panel is built on demand with OnAttenOrRangePanelActivated as its
            // only constructor argument.
            this._attenuation.BranchContext = new SoftPanelActivationInfo(typeof(SpotFreqAttenuationPanelInfo), new object[] { new EventHandler(OnAttenOrRangePanelActivated) });
            this.HelpContext = 19510;
            this.AutoScaling.HelpContext = 19517;
            this.RefValue.HelpContext = 19014;
            this.ScalePerDiv.HelpContext = 19016;
            this.InternalPreamp.HelpContext = 19017;
            this.PreselAdjust.HelpContext = 3020;
            this.Attenuation.HelpContext = 19015;
        }

        /// <summary>
        /// Only the three Y-scale keys that TargetWindowChanged rebinds are created here.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitAutoScaling();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _viewContainer.CurrentWindowChanged += _targetWindowHandler;
            // Called once directly so the keys match the window already shown, before any change
            // event fires.
            TargetWindowChanged(this._viewContainer, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _viewContainer.CurrentWindowChanged -= _targetWindowHandler;
        }

        private void TargetWindowChanged(object sender, EventArgs args)
        {
            // The update is queued through SafeBeginInvoke on the parent control, so it runs later
            // on that control's thread rather than inside the event call.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(() =>
                {
                    // The sender must be the view container, as it is both from the event and from
                    // the direct call in ConnectEvents.
                    SpotFrequencyViewContainer vc = (SpotFrequencyViewContainer)sender;
                    IResultsView view = vc.CurrentView;
                    // An exact type match is required, so a subclass of either result control
                    // falls through to the hiding branch.
                    if (view.CurrentWindow.GetType().Equals(typeof(SignalTrackResultControl)))
                    {
                        this.RefValue.Visible = true;
                        this.ScalePerDiv.Visible = true;
                        this.AutoScaling.Visible = true;
                        // The signal track window scales on the frequency delta parameters and
                        // their auto-scaling switch.
                        this.RefValue.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.FreqDeltaYRefValue);
                        this.ScalePerDiv.SelectedDataParameter =  _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.FreqDeltaScalePerDiv);
                        this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.AutoScalingDeltaFreq);
                        // Change Y-Axis soft Key Context Sensitive
                        this.RefValue.HelpContext = 19513;
                        this.ScalePerDiv.HelpContext = 19516;
                    }
                    else if (view.CurrentWindow.GetType().Equals(typeof(GraphicalResultControl)))
                    {
                        this.RefValue.Visible = true;
                        this.ScalePerDiv.Visible = true;
                        this.AutoScaling.Visible = true;
                        // The graphical window uses the phase noise reference, scale and SSB
                        // auto-scaling parameters instead.
                        this.RefValue.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.PhaseNoiseYRefValue);
                        this.ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.PhaseNoiseScalePerDiv);
                        this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.AutoScalingSSB);
                        // Change Y-Axis soft Key Context Sensitive
                        this.RefValue.HelpContext = 19512;
                        this.ScalePerDiv.HelpContext = 19515;
                    }
                    else
                    {
                        // Any other window only hides the keys, so they keep their last parameter
                        // bindings and help contexts.
                        this.RefValue.Visible = false;
                        this.ScalePerDiv.Visible = false;
                        this.AutoScaling.Visible = false;
                    }
                }));
        }
    }
}
