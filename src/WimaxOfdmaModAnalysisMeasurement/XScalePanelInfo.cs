/*
 * Keeps an x-axis scale key panel in step with whichever measurement view and result window has
 * focus, either showing reference value, scale per division, reference position and auto-scaling
 * keys tied to that window's parameters, or a span key, or hiding them all. BindScalePanel is the
 * single entry point. It reads the "DispViewType" parameter and dispatches to a per-view method,
 * and those that care about focus cast the container's current view to a concrete view type and
 * pick a binder for its focused window. Changes to the view type, the container's
 * ActiveViewDisplayed and the current ResultsView's ActiveResultWindowChanged all route back into
 * BindScalePanel. ConnectEvents and DisconnectEvents add and remove those handlers as a pair.
 */
#region

using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Reuses the base panel's reference value, scale per division, reference position and
    /// auto-scaling keys, and adds its own span key; the binders only repoint and show or hide
    /// these shared keys, they never create new ones.
    /// </summary>
    public class XScalePanelInfo : Agilent.SA.Measurements.XScalePanelInfo
    {

        #region private members

        /// <summary>
        /// Taken from the constructor arguments and may stay null; every focus-dependent binder and
        /// event hookup checks it before use.
        /// </summary>
        private WimaxOfdmaModAnalysisViewContainer _measViewContainer;
        /// <summary>
        /// Visible only when the spectrum view's power vs spectrum window has focus, and hidden
        /// whenever the reference keys are shown.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _spanKeyInfo;
        /// <summary>
        /// The ResultsView that currently holds this panel's ActiveResultWindowChanged handler,
        /// kept so the handler is removed from that same instance later.
        /// </summary>
        private ResultsView _resultsView;
        /// <summary>
        /// True only between ConnectEvents and DisconnectEvents; while false, HookResultsView
        /// resolves no view, so it releases any subscription instead of making one.
        /// </summary>
        private bool _eventsConnected;
        #endregion

        /// <summary>
        /// Scans args in order: a view container is stored, with a later one replacing an earlier
        /// one, and each EventHandler is called at once with this panel as sender.
        /// </summary>
        public XScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            foreach (var arg in args)
            {
                if (arg is WimaxOfdmaModAnalysisViewContainer)
                {
                    _measViewContainer = arg as WimaxOfdmaModAnalysisViewContainer;
                }
                else if (arg is EventHandler)
                {
                    // Handlers run in argument order, so a handler placed before the container in
                    // args runs while _measViewContainer is still unset.
                    var handler = arg as EventHandler;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
                
            }

            // Sets the keys for the view type current at construction; _eventsConnected is still
            // false here, so no results view is subscribed yet.
            BindScalePanel(this,EventArgs.Empty);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            _spanKeyInfo = SoftKeyInfoFactory.CreateInstance(_spanKeyInfo);
            // The span key edits the "Span" frequency parameter directly, unlike the reference
            // keys, which are repointed per window.
            _spanKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter >("Span");
            _spanKeyInfo.Position = 0;
            _spanKeyInfo.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Float;
            _spanKeyInfo.LabelText1 = "Span";
            Add(_spanKeyInfo);
            
            HelpContext = 20399;
        }


        protected override void CreateAndInitRefValue()
        {
            base.CreateAndInitRefValue();
            // The reference value key shares position 0 with the span key; SwitchPanelType and
            // DisableScaleKey never leave both visible at once.
            _refValue.Position = 0;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            var dispViewType = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            // A view type change rebinds the keys, and through HookResultsView it also moves the
            // result-window subscription.
            dispViewType.AfterValueChanged += BindScalePanel;
            // Subscribes to the current view if it is a ResultsView; each rebind moves the
            // subscription to whichever view is current then.
            _eventsConnected = true;
            HookResultsView();
            // The container shows the new view only after a view type change reaches this panel,
            // so each view it shows rebinds the keys and moves the subscription.
            if (_measViewContainer != null)
                _measViewContainer.ActiveViewDisplayed += BindScalePanel;

        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var dispViewType = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            dispViewType.AfterValueChanged -= BindScalePanel;
            // Removal uses the view that was last subscribed.
            _eventsConnected = false;
            // _eventsConnected must be cleared before this call so HookResultsView resolves no
            // view and drops the stored subscription.
            HookResultsView();
            if (_measViewContainer != null)
                _measViewContainer.ActiveViewDisplayed -= BindScalePanel;

        }
        
        /// <summary>
        /// Moves the ActiveResultWindowChanged subscription to the container's current view when
        /// events are connected and that view is a ResultsView, and releases it otherwise. For
        /// example, after a switch from one ResultsView to a view of another type, the old view is
        /// unsubscribed and _resultsView becomes null.
        /// </summary>
        private void HookResultsView()
        {
            var view = _eventsConnected && _measViewContainer != null
                ? _measViewContainer.CurrentView as ResultsView
                : null;
            // BindScalePanel calls this on every event, so returning on an unchanged view keeps
            // the handler from being added twice to the same view.
            if (ReferenceEquals(view, _resultsView))
                return;
            // The old view is unsubscribed before the field is overwritten; otherwise its
            // reference would be lost while it still calls this panel.
            if (_resultsView != null)
                _resultsView.ActiveResultWindowChanged -= BindScalePanel;
            _resultsView = view;
            if (_resultsView != null)
                _resultsView.ActiveResultWindowChanged += BindScalePanel;
        }

        /// <summary>
        /// Handles every event this panel listens to. It first refreshes the results view
        /// subscription, then binds keys for the current view type, so a window focus change inside
        /// a view is picked up as well as a change of view.
        /// </summary>
        private void BindScalePanel(object sender, EventArgs e)
        {
            HookResultsView();
            var dispViewType = _dataDictionary.SafeGet<IEnumParameter >("DispViewType");
            // The enum parameter's value is cast straight to ViewType; a value with no case below
            // leaves the keys as they were last set.
            var viewType = (ViewType) dispViewType.Value;

            switch (viewType)
            {
                case ViewType.Polar:
                    BindScalePanelOnPolarView();
                    break;
                case ViewType.PeakAverage:
                    BindPeakAverageView();
                    break;
                case ViewType.SpectralFlatness:
                    BindScalePanelOnSpectralFlatnessView();
                    break;
                case ViewType.SymbolError:
                    BindScalePanelOnSymbolErrorView();
                    break;
                case ViewType.SymbolPower:
                    BindScalePanelOnSymbolPowerView();
                    break;
                case ViewType.ZoneMap:
                    BindScalePanelOnZoneMapView();
                    break;
                case ViewType.Spectrum:
                    BindScalePanelOnSpectrumView();
                    break;
            }
        }
        /// <summary>
        /// Bind the scale panel when the polar view at focus.
        /// </summary>
        private void BindScalePanelOnPolarView()
        {
            // The polar view has no x-scale settings, so every key is hidden.
            DisableScaleKey();
            
        }
        /// <summary>
        /// Bind the scale panel when spectral flatness view on focus.
        /// </summary>
        private void BindScalePanelOnSpectralFlatnessView()
        {
            // If there is no container, or its current view is not the expected type, nothing is
            // changed and the keys keep their previous binding and visibility.
            if (_measViewContainer != null)
            {
                var resultView = _measViewContainer.CurrentView as SpectralFlatnessView;
                if (resultView != null)
                {
                    // Only the absolute and differential flatness windows get scale keys; focus on
                    // any other window hides them all.
                    switch (resultView.WindowFocus)
                    {
                        case SpectralFlatnessView.WindowTypeEnum.AbsFlatness:
                            BindAbsFlatness();
                            break;
                        case SpectralFlatnessView.WindowTypeEnum.DiffFlatness:
                            BindDiffFlatness();
                            break;
                        default:
                            DisableScaleKey();
                            break;
                    }
                }
            }

        }
        /// <summary>
        /// Bind the scale panel when symbol error view on focus.
        /// </summary>
        private void BindScalePanelOnSymbolErrorView()
        {
            if (_measViewContainer != null)
            {
                var resultView = _measViewContainer.CurrentView as SymbolErrorQuadView;
                if (resultView != null)
                {
                    // Error vs subcarrier and error vs symbol windows each have their own
                    // parameter set; other focused windows hide the keys.
                    switch (resultView.WindowFocus)
                    {
                        case SymbolErrorQuadView.WindowTypeEnum.ErrVsSubcarr:
                            BindErrVsSubcarr();
                            break;
                        case SymbolErrorQuadView.WindowTypeEnum.ErrVsSymbol:
                            BindErrVsSymbol();
                            break;
                        default:
                            DisableScaleKey();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Bind the scale panel when symbol power view on focus.
        /// </summary>
        private void BindScalePanelOnSymbolPowerView()
        {
            if (_measViewContainer != null)
            {
                var resultView = _measViewContainer.CurrentView as SymbolPowerQuadView;
                if (resultView != null)
                {
                    // Power vs subcarrier and power vs symbol windows are bound separately; any
                    // other focus hides the keys.
                    switch (resultView.WindowFocus)
                    {
                        case SymbolPowerQuadView.WindowTypeEnum.PowerVsSubcarr:
                            BindPowerVsSubcarr();
                            break;
                        case SymbolPowerQuadView.WindowTypeEnum.PowerVsSymbol:
                            BindPowerVsSymbol();
                            break;
                        default:
                            DisableScaleKey();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Bind the scale panel when zone map view on focus.
        /// </summary>
        private void BindScalePanelOnZoneMapView()
        {
            DisableScaleKey();
        }
        /// <summary>
        /// Bind the scale panel when spectrum view on focus.
        /// </summary>
        private void BindScalePanelOnSpectrumView()
        {
            if (_measViewContainer != null)
            {
                var resultView = _measViewContainer.CurrentView as OfdmaSpectrumResultView;
                if (resultView != null)
                {
                    // Power vs time gets the reference keys, power vs spectrum gets only the span
                    // key, and any other focus hides every key.
                    switch (resultView.WindowFocus)
                    {
                        case OfdmaSpectrumResultView.WindowTypeEnum.PowerVsTime:
                            BindPowerVsTime();
                            break;
                        case OfdmaSpectrumResultView.WindowTypeEnum.PowerVsSpectrum:
                            SwitchPanelType(true);
                            break;
                        default:
                            DisableScaleKey();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Bind the scale panel when subcarrier error view on focus.
        /// </summary>
        private void BindErrVsSubcarr()
        {
            // Shows the four reference keys first, then points each at the parameter for this
            // window. An "as" cast yields null when a key is missing or has another type, so the
            // key would then hold no parameter.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValueErrVsSubcarr"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivErrVsSubcarr"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionErrVsSubcarr"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingErrVsSubcarr"] as IBooleanParameter;
            _refValue.HelpContext = 20200;
            _scalePerDiv.HelpContext = 20206;
            _refPosition.HelpContext = 20212;
            _autoScaling.HelpContext = 20218;

        }

        /// <summary>
        /// Bind the scale panel when symbol error view on focus.
        /// </summary>
        private void BindErrVsSymbol()
        {
            // Repeats the reference-key binding pattern with the error vs symbol parameter names
            // and help contexts.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValueErrVsSymbol"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivErrVsSymbol"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionErrVsSymbol"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingErrVsSymbol"] as IBooleanParameter;
            _refValue.HelpContext = 20204;
            _scalePerDiv.HelpContext = 20210;
            _refPosition.HelpContext = 20216;
            _autoScaling.HelpContext = 20222;
        }

        /// <summary>
        /// Bind the scale panel when power vs subcarrier view on focus.
        /// </summary>
        private void BindPowerVsSubcarr()
        {
            // Repeats the reference-key binding pattern with the power vs subcarrier parameter
            // names and help contexts.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValuePowerVsSubcarr"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivPowerVsSubcarr"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionPowerVsSubcarr"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingPowerVsSubcarr"] as IBooleanParameter;
            _refValue.HelpContext = 20201;
            _scalePerDiv.HelpContext = 20207;
            _refPosition.HelpContext = 20213;
            _autoScaling.HelpContext = 20219;
        }
        /// <summary>
        /// Bind the scale panel when power vs symbol view on focus.
        /// </summary>
        private void BindPowerVsSymbol()
        {
            // Repeats the reference-key binding pattern with the power vs symbol parameter names
            // and help contexts.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValuePowerVsSymbol"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivPowerVsSymbol"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionPowerVsSymbol"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingPowerVsSymbol"] as IBooleanParameter;
            _refValue.HelpContext = 20205;
            _scalePerDiv.HelpContext = 20211;
            _refPosition.HelpContext = 20217;
            _autoScaling.HelpContext = 20223;
        }
        /// <summary>
        /// Bind the scale panel when peak vs average view on focus.
        /// </summary>
        private void BindPeakAverageView()
        {
            // The peak vs average view offers no x-scale keys, so every key is hidden.
            DisableScaleKey();

        }
        /// <summary>
        /// Bind the scale panel for the abs flatness view.
        /// </summary>
        private void BindAbsFlatness()
        {
            // Repeats the reference-key binding pattern for the absolute flatness window.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValueAbsFlatness"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivAbsFlatness"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionAbsFlatness"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingAbsFlatness"] as IBooleanParameter;
            _refValue.HelpContext = 20202;
            _scalePerDiv.HelpContext = 20208;
            _refPosition.HelpContext = 20214;
            _autoScaling.HelpContext = 20220;
        }
        /// <summary>
        /// Bind the scale panel for the diff flatness view.
        /// </summary>
        private void BindDiffFlatness()
        {
            // Binds the differential flatness parameters but sets the same help contexts as the
            // absolute flatness window.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValueDiffFlatness"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivDiffFlatness"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionDiffFlatness"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingDiffFlatness"] as IBooleanParameter;
            _refValue.HelpContext = 20202;
            _scalePerDiv.HelpContext = 20208;
            _refPosition.HelpContext = 20214;
            _autoScaling.HelpContext = 20220;
        }

        /// <summary>
        /// Bind the scale panel for the power vs time view.
        /// </summary>
        private void BindPowerVsTime()
        {
            // Repeats the reference-key binding pattern for the power vs time window.
            SwitchPanelType(false);
            _refValue.SelectedDataParameter = _dataDictionary["XRefValuePowerVsTime"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["XScaleDivPowerVsTime"] as IDoubleParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["XRefPositionPowerVsTime"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["XAutoScalingPowerVsTime"] as IBooleanParameter;
            _refValue.HelpContext = 20203;
            _scalePerDiv.HelpContext = 20209;
            _refPosition.HelpContext = 20215;
            _autoScaling.HelpContext = 20221;
        }

        /// <summary>
        /// Switch the panel type for reference & span function.
        /// </summary>
        /// <param name="isSpan">
        /// True means show the span function, false is for reference function.
        /// </param>
        private void SwitchPanelType(bool isSpan)
        {
            // The four reference keys always take the opposite visibility of the span key. For
            // example, isSpan true hides all four reference keys and shows only the span key.
            _refValue.Visible = !isSpan;
            _scalePerDiv.Visible = !isSpan;
            _refPosition.Visible = !isSpan;
            _autoScaling.Visible = !isSpan;
            _spanKeyInfo.Visible = isSpan;
        }
        /// <summary>
        /// Disable all of the x-scale panel keys;
        /// </summary>
        private void DisableScaleKey()
        {
            // Unlike SwitchPanelType, this also hides the span key, leaving the panel with none of
            // its scale keys shown.
            _refValue.Visible = false;
            _scalePerDiv.Visible = false;
            _refPosition.Visible = false;
            _autoScaling.Visible = false;
            _spanKeyInfo.Visible = false;

        }
    }
}
