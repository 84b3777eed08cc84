/*
 * Chooses which Y-scale parameters the panel's four scale keys (reference value, scale per
 * division, reference position, auto scaling) edit, and whether the keys are shown, based on the
 * selected view and on which result window of that view has focus. BindScalePanel is the single
 * entry point. It runs at construction and whenever the view selection changes, the view container
 * displays a new view, or the current results view reports a new active window. It dispatches on
 * the ViewSelect parameter to per-view methods, which read the view's WindowFocus and call one
 * Bind*Window method or BindDisableScaleKey. ConnectEvents and DisconnectEvents attach and detach
 * these triggers, and HookResultsView moves the window-focus subscription so that at most one view
 * holds it.
 */
using System;
using System.Windows;
using Agilent.SA.Application;
using Agilent.SA.Measurements.WlanEvm.Vsa;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// AmpYScalePanelInfo implementation.
    /// </summary>
    public class AmpYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Taken from the constructor arguments. When no container is passed it stays null: every
        /// window-focus-dependent binding then returns early, and only the ViewSelect event is
        /// hooked.
        /// </summary>
        private WlanEvmViewContainer _measViewContainer;
        /// <summary>
        /// The view that currently holds the ActiveResultWindowChanged handler, or null.
        /// HookResultsView compares against it so it can detach from the old view and attach to a
        /// new one.
        /// </summary>
        private ResultsView _subscribedView;
        /// <summary>
        /// True between ConnectEvents and DisconnectEvents; HookResultsView reads it to decide
        /// whether any view should hold the window-focus handler at all.
        /// </summary>
        private bool _eventsConnected;
        //
        // Constructor(s)
        //

        public AmpYScalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
 	        // If several WlanEvmViewContainer arguments are passed, the last one wins. Arguments
 	        // of other types are ignored.
 	        foreach(object d in args)
            {
                if(d is WlanEvmViewContainer)
                {
                    _measViewContainer = d as WlanEvmViewContainer;
                }
                else if (d is EventHandler)
                {
                    EventHandler handle = d as EventHandler;
                    if (handle != null)
                    {
                        // Each EventHandler argument is invoked once, right here, with this panel
                        // as sender. This runs before the BindScalePanel call below, so the keys
                        // are not yet bound to a view when the handler runs.
                        handle(this, EventArgs.Empty);
                    }
                }
            }

            // Initial binding from the current ViewSelect value. _eventsConnected is still false,
            // so the HookResultsView call inside attaches no window-focus handler yet.
            BindScalePanel(this, EventArgs.Empty);
            HelpContext = 46301;
        }

        /// <summary>
        /// Left empty, so nothing runs when Initialize is called on this panel.
        /// </summary>
        protected override void Initialize()
        {
            
        }

        #region overrides

        /// <summary>
        /// Only creates the four keys; which parameters they edit is decided later by
        /// BindScalePanel.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CommonInit();
        }

        /// <summary>
        /// Creates the keys and then hides all four of them.
        /// </summary>
        protected void CreateEmptyViewYScaleSoftkeyInfo()
        {
            CommonInit();
            BindEmptyWindow();
        }

        /// <summary>
        /// Creates the keys and binds them to the magnitude-error scale parameters.
        /// </summary>
        protected void CreateMagErrYScaleSoftkeyInfo()
        {
            CommonInit();
            BindMagErrWindow();
        }

        /// <summary>
        /// Creates the keys and binds them to the error-vs-symbol scale parameters.
        /// </summary>
        protected void CreateEVMSymbolYScaleSoftkeyInfo()
        {
            CommonInit();
            BindEvmSymbWindow();
        }

        
        #endregion

        /// <summary>
        /// The Bind methods below dereference _refValue, _scalePerDiv, _refPosition and
        /// _autoScaling, which these four calls set up.
        /// </summary>
        private void CommonInit()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }


        /// <summary>
        /// Same effect as BindDisableScaleKey.
        /// </summary>
        private void BindEmptyWindow()
        {

            this._refValue.Visible = false;
            this._scalePerDiv.Visible = false;
            this._refPosition.Visible = false;
            this._autoScaling.Visible = false;
                                                 
        }

        /// <summary>
        /// Used for the MagErr window of the DSSS quad view, and as that view's fallback. It shows
        /// the four keys, sets their help ids and points each key at the magnitude-error parameter
        /// of the same role, so edits go to those parameters. Every Bind*Window method below
        /// follows this pattern; only the NameStrings keys and the help ids differ.
        /// </summary>
        private void BindMagErrWindow()
        {

            this._refValue.Visible = true;
            this._refValue.HelpContext = 46304;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46310;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46319;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46324;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefMagErr);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivMagErr);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosMagErr);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoMagErr);

        }

        /// <summary>
        /// Used for the PhaseErr window of the DSSS quad view.
        /// </summary>
        private void BindPhaseErrWindow()
        {
            this._refValue.Visible = true;
            this._refValue.HelpContext = 46305;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46311;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46320;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46325;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPhaseErr);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivPhaseErr);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosPhaseErr);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoPhaseErr);
        }

        /// <summary>
        /// Used for the EVM window of the DSSS quad view.
        /// </summary>
        private void BindEvmErrWindow()
        {
            this._refValue.Visible = true;
            this._refValue.HelpContext = 46304;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46310;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46319;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46324;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefEvmErr);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivEvmErr);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosEvmErr);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoEvmErr);

        }

        /// <summary>
        /// Used for the ErrVsSubcarr window of the OFDM quad view.
        /// </summary>
        private void BindEvmCarrWindow()
        {

            this._refValue.Visible = true;
            this._refValue.HelpContext = 46303;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46309;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46318;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46323;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefEvmCarr);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivEvmCarr);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosEvmCarr);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoEvmCarr);
        }

        /// <summary>
        /// Used for the ErrVsSymbol window of the OFDM quad view, and for any focus value that view
        /// does not list explicitly.
        /// </summary>
        private void BindEvmSymbWindow()
        {

            this._refValue.Visible = true;
            this._refValue.HelpContext = 46303;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46309;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46318;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46323;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefEvmSymb);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivEvmSymb);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosEvmSymb);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoEvmSymb);

        }

        /// <summary>
        /// Used for the Graph window of the unused-tone-error view, and for any focus value other
        /// than Metirc.
        /// </summary>
        private void BindUnusedToneErrorWindow()
        {

            this._refValue.Visible = true;
            this._refValue.HelpContext = 46303;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46309;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46318;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46323;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefUnusedToneError);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivUnusedToneError);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosUnusedToneError);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoUnusedToneError);

        }

        /// <summary>
        /// Called directly for the PreFreqErr view without looking at window focus, so it binds
        /// even when _measViewContainer is null.
        /// </summary>
        private void BindPreFreqErrView()
        {
            this._refValue.Visible = true;
            this._refValue.HelpContext = 46306;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46312;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46321;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46326;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPFE);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivPFE);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosPFE);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoPFE);

        }

        /// <summary>
        /// Used for the GainImb window of the IQ impairment view.
        /// </summary>
        private void BindGainImbWindow()
        {
            this._refValue.Visible = true;
            this._refValue.HelpContext = 46440;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46443;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46446;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46448;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefGainImbalance);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivGainImbalance);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosGainImbalance);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoGainImbalance);
        }

        /// <summary>
        /// Used for the QuadSkew window of the IQ impairment view.
        /// </summary>
        private void BindQuadSkewWindow()
        {
            this._refValue.Visible = true;
            this._refValue.HelpContext = 46441;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46444;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46447;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46448;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefQuadSkew);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivQuadSkew);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosQuadSkew);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoQuadSkew);
        }

        /// <summary>
        /// Used for the CarrEVM window of the IQ impairment view. It binds the ...forImpairView
        /// parameters, not the ones BindEvmCarrWindow uses, so this view's subcarrier scale is set
        /// separately from the OFDM quad view's.
        /// </summary>
        private void BindEvmCarrWindowforImpairView()
        {
            this._refValue.Visible = true;
            this._refValue.HelpContext = 46442;
            this._scalePerDiv.Visible = true;
            this._scalePerDiv.HelpContext = 46445;
            this._refPosition.Visible = true;
            this._refPosition.HelpContext = 46446;
            this._autoScaling.Visible = true;
            this._autoScaling.HelpContext = 46448;

            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefEvmCarrforImpairView);
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.YScaleDivEvmCarrforImpairView);
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet(NameStrings.YScaleRefPosEvmCarrforImpairView);
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet(NameStrings.YScaleAutoEvmCarrforImpairView);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter viewSelect = this._dataDictionary.SafeGet(NameStrings.ViewSelect);
            viewSelect.AfterValueChanged += BindScalePanel;
            // The flag must be set before HookResultsView runs; otherwise that call would treat
            // the events as disconnected and attach nothing.
            _eventsConnected = true;

            // Without a container there is no current view to follow, so only the ViewSelect
            // subscription is made.
            if (_measViewContainer == null)
                return;

            // The window-focus event is attached to the view that is current right now. The
            // container shows a newly selected view after the view selection reaches this panel,
            // so each view it shows rebinds the keys and moves the window-focus event.
            HookResultsView();
            _measViewContainer.ActiveViewDisplayed += BindScalePanel;
        }

        /// <summary>
        /// Must mirror ConnectEvents. The window-focus handler is removed from the view it was last
        /// attached to.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter viewSelect = this._dataDictionary.SafeGet(NameStrings.ViewSelect);
            // Uses the same BindScalePanel delegate that was added in ConnectEvents, so this
            // removes that exact subscription.
            viewSelect.AfterValueChanged -= BindScalePanel;
            // Cleared before HookResultsView below, so that call computes no current view and
            // detaches from _subscribedView.
            _eventsConnected = false;

            if (_measViewContainer == null)
                return;

            // Removed first, so a view display arriving during teardown cannot re-attach the
            // window-focus handler.
            _measViewContainer.ActiveViewDisplayed -= BindScalePanel;
            // With _eventsConnected false, this detaches the handler from _subscribedView and sets
            // the field to null.
            HookResultsView();
        }

        /// <summary>
        /// Keeps the window-focus handler on the view that is current while the events are
        /// connected, and on no view otherwise.
        /// </summary>
        private void HookResultsView()
        {
            // Null when the events are disconnected, when there is no container, or when the
            // container's current view is not a ResultsView.
            ResultsView current = _eventsConnected && _measViewContainer != null ? _measViewContainer.CurrentView as ResultsView : null;
            // Returning here stops a second += on the same view, which would make BindScalePanel
            // run twice for each focus change.
            if (current == _subscribedView)
                return;
            // Example: the handler is on view A and the container now shows view B, so the handler
            // comes off A here and goes onto B below. After a disconnect, current is null, so A is
            // detached and nothing is attached.
            if (_subscribedView != null)
                _subscribedView.ActiveResultWindowChanged -= BindScalePanel;
            _subscribedView = current;
            if (current != null)
                current.ActiveResultWindowChanged += BindScalePanel;
        }


        /// <summary>
        /// Shared target of the ViewSelect change, ActiveViewDisplayed and
        /// ActiveResultWindowChanged events, and called from the constructor. It re-hooks first so
        /// the window-focus handler follows whichever view is current before the keys are rebound.
        /// </summary>
        private void BindScalePanel(object sender, EventArgs e)
        {
            HookResultsView();
            IEnumParameter viewSelect = this._dataDictionary.SafeGet(NameStrings.ViewSelect);
            // The enum value of the ViewSelect parameter picks the per-view binding below.
            ViewSelect vintage = (ViewSelect)viewSelect.Value;

            switch (vintage)
            {
                case ViewSelect.Polar:
                    BindScalePanelOnPolarView();
                    break;
                case ViewSelect.IQerror:
                    BindScalePanelOnIQErrorView();
                    break;
                case ViewSelect.ModQuad:
                    BindScalePanelOnOFDMQuadView();
                    break;
                case ViewSelect.PreFreqErr:
                    BindPreFreqErrView();
                    break;
                case ViewSelect.IqImpairment:
                    BindScalePanelOnIQImpairView();
                    break;
                case ViewSelect.UnusedToneError:
                    BindScalePanelOnUnusedToneErrorView();
                    break;
                // Any view selection not listed above hides all four scale keys.
                default:
                    BindDisableScaleKey();
                    break;
            }

        }

        /// <summary>
        /// Returns without changing the keys when there is no container or the current view is not
        /// a WlanOFDMQuadView, leaving the previous binding in place.
        /// </summary>
        private void BindScalePanelOnOFDMQuadView()
        {
            if (_measViewContainer == null)
            {
                return;
            }
            
            WlanOFDMQuadView currentView = _measViewContainer.CurrentView as WlanOFDMQuadView;
            if (currentView == null)
            {
                return;
            }

            switch (currentView.WindowFocus)
            {
                case WlanOFDMQuadView.WindowTypeEnum.ErrVsSymbol:
                    BindEvmSymbWindow();
                    break;
                case WlanOFDMQuadView.WindowTypeEnum.ErrVsSubcarr:
                    BindEvmCarrWindow();
                    break;
                // The constellation and numeric windows have no Y scale to set, so the keys are
                // hidden.
                case WlanOFDMQuadView.WindowTypeEnum.IqConstell:
                case WlanOFDMQuadView.WindowTypeEnum.Numeric:
                    BindDisableScaleKey();
                    break;
                default:
                    BindEvmSymbWindow();
                    break;
            }

        }

        /// <summary>
        /// Returns without changing the keys when there is no container or the current view is not
        /// an AxUnusedToneErrorView.
        /// </summary>
        private void BindScalePanelOnUnusedToneErrorView()
        {
            if (_measViewContainer == null)
            {
                return;
            }

            AxUnusedToneErrorView currentView = _measViewContainer.CurrentView as AxUnusedToneErrorView;
            if (currentView == null)
            {
                return;
            }

            switch (currentView.WindowFocus)
            {
                case AxUnusedToneErrorView.WindowTypeEnum.Graph:
                    BindUnusedToneErrorWindow();
                    break;
                // The metric window has no scale, so the keys are hidden.
                case AxUnusedToneErrorView.WindowTypeEnum.Metirc:
                    BindDisableScaleKey();
                    break;
                default:
                    BindUnusedToneErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// Returns without changing the keys when there is no container or the view is not an
        /// IQImpairmentView.
        /// </summary>
        private void BindScalePanelOnIQImpairView()
        {
            if (_measViewContainer == null)
            {
                return;
            }
            

            IQImpairmentView currentView = _measViewContainer.CurrentView as IQImpairmentView;
            if (currentView == null)
            {
                return;
            }

            // There is no default case: any other focus value leaves the keys as the previous
            // binding set them.
            switch (currentView.WindowFocus)
            {
                case IQImpairmentView.WindowTypeEnum.GainImb:
                    BindGainImbWindow();
                    break;
                case IQImpairmentView.WindowTypeEnum.QuadSkew:
                    BindQuadSkewWindow();
                    break;
                case IQImpairmentView.WindowTypeEnum.CarrEVM:
                    BindEvmCarrWindowforImpairView();
                    break;
            }
        }

        /// <summary>
        /// The polar view never offers these scale keys.
        /// </summary>
        private void BindScalePanelOnPolarView()
        {
            BindDisableScaleKey();
        }

        /// <summary>
        /// Returns without changing the keys when there is no container or the current view is not
        /// a WlanDSSSQuadView.
        /// </summary>
        private void BindScalePanelOnIQErrorView()
        {
            if (_measViewContainer == null)
            {
                return;
            }

            WlanDSSSQuadView currentView = _measViewContainer.CurrentView as WlanDSSSQuadView;
            if (currentView == null)
            {
                return;
            }

            switch (currentView.WindowFocus)
            {
                case WlanDSSSQuadView.WindowTypeEnum.MagErr:
                    BindMagErrWindow();
                    break;
                case WlanDSSSQuadView.WindowTypeEnum.PhaseErr:
                    BindPhaseErrWindow();
                    break;
                case WlanDSSSQuadView.WindowTypeEnum.EVM:
                    BindEvmErrWindow();
                    break;
                // The numeric window has no Y scale, so the keys are hidden.
                case WlanDSSSQuadView.WindowTypeEnum.Numeric:
                    BindDisableScaleKey();
                    break;
                default:
                    BindMagErrWindow();
                    break;
            }
        }

        /// <summary>
        /// Only visibility changes here; each key keeps the parameter it was last bound to until a
        /// Bind*Window method rebinds it.
        /// </summary>
        private void BindDisableScaleKey()
        {
            this._refValue.Visible = false;
            this._scalePerDiv.Visible = false;
            this._refPosition.Visible = false;
            this._autoScaling.Visible = false;
        }
    }
}
