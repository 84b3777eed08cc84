/*
 * Points the Y-axis scale softkeys (reference value, scale per division, reference position,
 * auto-scaling and a Log/Lin scale-type key) at the data-dictionary parameters of whichever view
 * and focused window is on screen. BindScalePanel is the hub: it reads DispViewType, hands off to
 * a per-view method, and that method reads the view's WindowFocus and calls one Bind method, which
 * sets parameters, visibility and help contexts, or calls DisableScaleKey. It runs from the
 * constructor, on DispViewType changes, on the container's ActiveViewDisplayed, and when the
 * active result window of the current results view changes. HookResultsView keeps a single
 * ActiveResultWindowChanged subscription, tracked in _boundResultsView and gated by
 * _eventsConnected. Changes to the two error scale-type parameters rebind the keys to the matching
 * Lin or Log error parameters.
 */
using Keysight.SA.Data;
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Extends the amplitude scale panel, whose _refValue, _scalePerDiv, _refPosition and
    /// _autoScaling keys and _dataDictionary are used here, adding a fourth key for scale type.
    /// </summary>
    internal class YScalePanelInfo : AmplitudeYScalePanelInfo
    {
        #region Data members

        /// <summary>
        /// Rotary Log/Lin key built in Initialize and placed in slot 3 of InfoList; each Bind
        /// method retargets it to the subcarrier or symbol scale-type parameter.
        /// </summary>
        private IRotarySoftKeyInfo _YScaleTypeButton;
        /// <summary>
        /// View container found among the constructor args; stays null if none is passed, and then
        /// every per-view bind that needs the current view does nothing.
        /// </summary>
        private WimaxOfdmaModAnalysisViewContainer _measViewContainer;
        /// <summary>
        /// Results view that currently carries our ActiveResultWindowChanged handler, or null;
        /// HookResultsView compares against it so the handler is never added twice.
        /// </summary>
        private ResultsView _boundResultsView;
        /// <summary>
        /// True between ConnectEvents and DisconnectEvents; HookResultsView only subscribes while
        /// it is set.
        /// </summary>
        private bool _eventsConnected;
        #endregion Data members

        #region Constructor
        /// <summary>
        /// The base constructor runs before this body, so the container field is only filled here,
        /// after base setup has finished.
        /// </summary>
        public YScalePanelInfo(
            IDataDictionary dic,
            object[] args
            )
            : base(dic, args)
        {
            // Args are scanned by type: the container is stored, and any EventHandler is called at
            // once with this panel as sender, so a caller can get a reference to the new panel
            // during construction.
            foreach (Object o in args)
            {
                if (o is WimaxOfdmaModAnalysisViewContainer)
                {
                    this._measViewContainer = o as WimaxOfdmaModAnalysisViewContainer;
                }
                else if (o is EventHandler)
                {
                    EventHandler ev = o as EventHandler;

                    if (ev != null)
                    {
                        // Called synchronously inside the constructor, before the initial bindings
                        // below have run.
                        ev.Invoke(this, EventArgs.Empty);
                    }
                }
            }

            // The two scale-type updates each bind the keys to error-plot parameters; the
            // BindScalePanel call after them runs last, so the binding for the current view and
            // window is what remains when that view's case makes one.
            UpdateErrVsSubcarrScale();
            UpdateErrVsSymbolScale();
            // If the current view matches no case, or the container is null, the keys keep
            // whichever error binding the symbol update left.
            BindScalePanel(this, EventArgs.Empty);
        }
        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Initialize specific settings of the panel and create the Scale soft keys.
        /// </summary>
        protected override void Initialize()
        {
            // The current field value is passed to the factory and the returned instance replaces
            // it.
            _YScaleTypeButton = Application.SoftKeyInfoFactory.CreateInstance(_YScaleTypeButton);
            _YScaleTypeButton.Position = 3;
            _YScaleTypeButton.ButtonStyle = RotaryStyle.LeftRight;
            _YScaleTypeButton.LabelText1 = "Scale Type";
            _YScaleTypeButton.AddElement("Log", ScaleType.Log);
            _YScaleTypeButton.AddElement("Lin", ScaleType.Lin);
            // Slot index matches Position 3 set above.
            this.InfoList[3] = _YScaleTypeButton;
        }

        /// <summary>
        /// Create the scale panel soft key infos
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            //The Y-axis Range Refence button
            //This button allows the user to adjust the range of the graph. 
            //It increments or decrements the value by a specific amount.
            CreateAndInitRefValue();

            //The Y-axis Scale Div button
            //This button allows the user to adjust the Div value.
            CreateAndInitDivValue();

            //The Y-axis position buttons
            CreateAndInitRefPos(YRefPosition.TopGraticule, YRefPosition.Centered, YRefPosition.BottomGraticule);

            //This Auto-Scaling Button provides a convenient way to optimize the range and reference position parameters. 
            CreateAndInitAutoScaling();

            // Set the default HelpTopicKey
            this.HelpContext = 20401;
        }

        /// <summary>
        /// Each subscription made here is removed in DisconnectEvents; the flag is set before
        /// HookResultsView because that method subscribes only when it is true.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // SafeGet is used here while the Update and Bind methods below index the dictionary
            // directly; both read the same parameter names.
            IEnumParameter YScaleTypeErrVsSubcarr = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSubcarrier");
            IEnumParameter YScaleTypeErrVsSymbol = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSymbol");
            YScaleTypeErrVsSubcarr.AfterValueChanged += yScaleTypeSubcarrier_ValueChanged;
            YScaleTypeErrVsSymbol.AfterValueChanged += yScaleTypeSymbol_ValueChanged;

            IEnumParameter dispViewTypeParam = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            // A display view change rebinds the whole panel, which also moves the results-view
            // subscription to the new view.
            dispViewTypeParam.AfterValueChanged += BindScalePanel;
            _eventsConnected = true;

            //the event ActiveResultWindowChanged will be fired after finish navigating by mouse or key on the current view
            HookResultsView();//Clicking on a signle window on a MultiWindowResultsView View will cause Y scale panel to switch to the new window
            // With no container there is no active-view event to follow; the panel still rebinds
            // on DispViewType changes.
            if (_measViewContainer != null)
            {
                // The container shows the new view only after a view type change reaches this
                // panel, so each view it shows rebinds the keys and moves the subscription.
                _measViewContainer.ActiveViewDisplayed += BindScalePanel;
            }
        }

        /// <summary>
        /// Reverses ConnectEvents in the same order; clearing the flag first makes HookResultsView
        /// compute a null target and so remove the handler from the bound results view.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter YScaleTypeErrVsSubcarr = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSubcarrier");
            IEnumParameter YScaleTypeErrVsSymbol = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSymbol");
            YScaleTypeErrVsSubcarr.AfterValueChanged -= yScaleTypeSubcarrier_ValueChanged;
            YScaleTypeErrVsSymbol.AfterValueChanged -= yScaleTypeSymbol_ValueChanged;

            IEnumParameter dispViewTypeParam = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            dispViewTypeParam.AfterValueChanged -= BindScalePanel;
            _eventsConnected = false;

            // Example: with view A bound, the flag is now false, so the target is null, A loses
            // its handler and _boundResultsView becomes null.
            HookResultsView();
            if (_measViewContainer != null)
            {
                _measViewContainer.ActiveViewDisplayed -= BindScalePanel;
            }
        }
        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// Fires after the subcarrier scale type changes; it rebinds the keys to the Lin or Log
        /// error-vs-subcarrier parameters whatever view or window is active.
        /// </summary>
        private void yScaleTypeSubcarrier_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateErrVsSubcarrScale();
        }

        /// <summary>
        /// Reads the stored value and casts it to ScaleType; Lin selects the linear parameters and
        /// any other value falls to the Log ones.
        /// </summary>
        private void UpdateErrVsSubcarrScale()
        {
            IEnumParameter YScaleTypeErrVsSubcarr = _dataDictionary["YScaleTypeErrVsSubcarrier"] as IEnumParameter;

            if ((ScaleType)YScaleTypeErrVsSubcarr.Value == ScaleType.Lin)
            {
                BindLinErrVsSubcarr();
            }
            else
            {
                BindLogErrVsSubcarr();
            }
        }

        /// <summary>
        /// Same as the subcarrier handler, but for the symbol scale-type parameter.
        /// </summary>
        private void yScaleTypeSymbol_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateErrVsSymbolScale();
        }

        /// <summary>
        /// Lin binds the linear error-vs-symbol parameters, and anything else binds the Log ones.
        /// </summary>
        private void UpdateErrVsSymbolScale()
        {
            IEnumParameter YScaleTypeErrVsSymbol = _dataDictionary["YScaleTypeErrVsSymbol"] as IEnumParameter;

            if ((ScaleType)YScaleTypeErrVsSymbol.Value == ScaleType.Lin)
            {
                BindLinErrVsSymbol();
            }
            else
            {
                BindLogErrVsSymbol();
            }
        }

        /// <summary>
        /// Shared handler for DispViewType changes, ActiveViewDisplayed and
        /// ActiveResultWindowChanged, so sender and args are ignored.
        /// </summary>
        private void BindScalePanel(object sender, System.EventArgs e)
        {
            // Moves the window-change subscription to the container's current view before the keys
            // are rebound for it.
            HookResultsView();
            IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            switch ((ViewType)viewType.Value)
            {
                case ViewType.ModAccuracyPolarView:
                    BindScalePanelOnPolarView(); break;
                case ViewType.ModAccuracyZoneMapView:
                    BindScalePanelOnZoneMapView(); break;
                case ViewType.ModAccuracyPeakAverageView:
                    BindPeakAverageView(); break;
                case ViewType.ModAccuracySpectralFlatnessView:
                    BindScalePanelOnSpectralFlatnessView(); break;
                case ViewType.ModAccuracySymbolErrorView:
                    BindScalePanelOnSymbolErrorView(); break;
                case ViewType.ModAccuracySymbolPowerView:
                    BindScalePanelOnSymbolPowerView(); break;
                case ViewType.ModAccuracySpectrumView:
                    BindScalePanelOnSpectrumView(); break;
                // View types with no case leave every key as the previous bind left it.
                default:
                    break;
            }
        }

        /// <summary>
        /// Target is the container's current view as a ResultsView, or null when events are off,
        /// there is no container or the view is not a ResultsView.
        /// </summary>
        private void HookResultsView()
        {
            ResultsView currentResultsView = (_eventsConnected && _measViewContainer != null)
                ? _measViewContainer.CurrentView as ResultsView : null;
            // Returning when nothing changed is what prevents stacking duplicate handlers on
            // repeated binds.
            if (currentResultsView == _boundResultsView)
                return;
            // Old view is unhooked before the new one is hooked, so at most one results view
            // raises rebinds.
            if (_boundResultsView != null)
                _boundResultsView.ActiveResultWindowChanged -= BindScalePanel;
            if (currentResultsView != null)
                currentResultsView.ActiveResultWindowChanged += BindScalePanel;
            _boundResultsView = currentResultsView;
        }

        /// <summary>
        /// Polar view has no scale settings, so all keys are hidden.
        /// </summary>
        private void BindScalePanelOnPolarView()
        {
            DisableScaleKey();
        }

        /// <summary>
        /// Scale keys follow the focused window; with no container, or when the current view is not
        /// a SpectralFlatnessView, nothing changes.
        /// </summary>
        private void BindScalePanelOnSpectralFlatnessView()
        {
            if (_measViewContainer != null)
            {
                SpectralFlatnessView spectralFlatView = _measViewContainer.CurrentView as SpectralFlatnessView;
                if (spectralFlatView != null)
                {
                    switch (spectralFlatView.WindowFocus)
                    {
                        case SpectralFlatnessView.WindowTypeEnum.AbsFlatness:
                            BindAbsFlatness(); break;
                        case SpectralFlatnessView.WindowTypeEnum.DiffFlatness:
                            BindDiffFlatness(); break;
                        default:
                            // Windows other than absolute and differential flatness hide the keys.
                            DisableScaleKey();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Both scale-type parameters are read up front; the focused window decides which one picks
        /// between the Lin and Log bindings.
        /// </summary>
        private void BindScalePanelOnSymbolErrorView()
        {
            IEnumParameter yScaleTypeErrVsSubcarrParam = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSubcarrier");
            IEnumParameter yScaleTypeErrVsSymbolParam = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSymbol");

            if (_measViewContainer != null)
            {
                SymbolErrorQuadView symbolErrView = _measViewContainer.CurrentView as SymbolErrorQuadView;
                if (symbolErrView != null)
                {
                    switch (symbolErrView.WindowFocus)
                    {
                        case SymbolErrorQuadView.WindowTypeEnum.ErrVsSubcarr:
                            // Same Lin-or-Log choice as UpdateErrVsSubcarrScale, made only when
                            // this window has focus.
                            if (yScaleTypeErrVsSubcarrParam.Value.Equals(ScaleType.Lin))
                            {
                                BindLinErrVsSubcarr();
                            }
                            else
                            {
                                BindLogErrVsSubcarr();
                            }
                            break;
                        case SymbolErrorQuadView.WindowTypeEnum.ErrVsSymbol:
                            // Same choice for the error-vs-symbol window, using the symbol
                            // scale-type parameter.
                            if (yScaleTypeErrVsSymbolParam.Value.Equals(ScaleType.Lin))
                            {
                                BindLinErrVsSymbol();
                            }
                            else
                            {
                                BindLogErrVsSymbol();
                            }
                            break;
                        default:
                            DisableScaleKey();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Power windows have fixed bindings with no Log/Lin choice; other windows hide the keys.
        /// </summary>
        private void BindScalePanelOnSymbolPowerView()
        {
            if (_measViewContainer != null)
            {
                SymbolPowerQuadView symbolPowerView = _measViewContainer.CurrentView as SymbolPowerQuadView;
                if (symbolPowerView != null)
                {
                    switch (symbolPowerView.WindowFocus)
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
        /// Zone map has no scale settings, so all keys are hidden.
        /// </summary>
        private void BindScalePanelOnZoneMapView()
        {
            DisableScaleKey();
        }

        /// <summary>
        /// bind scale panel on spectrum view
        /// </summary>
        private void BindScalePanelOnSpectrumView()
        {
            // Does nothing unless the container's current view is an OfdmaSpectrumResultView.
            if (_measViewContainer != null)
            {
                OfdmaSpectrumResultView spectrumView = _measViewContainer.CurrentView as OfdmaSpectrumResultView;
                if (spectrumView != null)
                {
                    switch (spectrumView.WindowFocus)
                    {
                        case OfdmaSpectrumResultView.WindowTypeEnum.PowerVsTime:
                            BindPowerVsTime();
                            break;
                        case OfdmaSpectrumResultView.WindowTypeEnum.PowerVsSpectrum:
                            BindPowerVsSpectrum();
                            break;
                        default:
                            DisableScaleKey();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Ref value and scale per division bind to relative amplitude parameters; the scale-type
        /// key is pointed at the subcarrier parameter but hidden, so this window offers no Log/Lin
        /// choice.
        /// </summary>
        private void BindAbsFlatness()
        {
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YRefValueAbsoluteFlatness");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAbsoluteFlatness");
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSubcarrier");
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = false;
            _refValue.HelpContext = 20227;
            _scalePerDiv.HelpContext = 20233;
            _YScaleTypeButton.HelpContext = 20246;

            // Reference position and auto-scaling are bound and shown here because DisableScaleKey
            // may have hidden them earlier.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionAbsoluteFlatness");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingAbsoluteFlatness");
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20238;
            _autoScaling.HelpContext = 20243;
        }

        /// <summary>
        /// Mirrors BindAbsFlatness with the differential flatness parameters and their own help
        /// contexts.
        /// </summary>
        private void BindDiffFlatness()
        {
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YRefValueDifferentialFlatness");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivDifferentialFlatness");
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleTypeErrVsSubcarrier");
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = false;
            _refValue.HelpContext = 20228;
            _scalePerDiv.HelpContext = 20234;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionDifferentialFlatness");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScalingDifferentialFlatness");
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20239;
            _autoScaling.HelpContext = 20243;
        }

        /// <summary>
        /// Reference value here is an absolute amplitude parameter rather than a relative one; the
        /// scale-type key is hidden.
        /// </summary>
        private void BindPowerVsTime()
        {
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValueAbsolutePowerVsTime");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAbsolutePowerVsTime");
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSymbol"] as IEnumParameter;//using YScaleTypeErrVsSymbol as default
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = false;
            _refValue.HelpContext = 20229;
            _scalePerDiv.HelpContext = 20235;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionAbsolutePowerVsTime"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingAbsolutePowerVsTime"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20240;
            _autoScaling.HelpContext = 20245;
        }


        /// <summary>
        /// Same keys and help contexts as BindPowerVsTime, bound to the power-vs-spectrum
        /// parameters.
        /// </summary>
        private void BindPowerVsSpectrum()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValueAbsolutePowerVsSpectrum"] as IAmplitudeParameter;
            // Key name is used exactly as stored in the dictionary.
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivAbsolutePowerVsSpectum"] as IRelativeAmplitudeParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSymbol"] as IEnumParameter;//using YScaleTypeErrVsSymbol as default
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = false;
            _refValue.HelpContext = 20229;
            _scalePerDiv.HelpContext = 20235;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionAbsolutePowerVsSpectrum"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingAbsolutePowerVsSpectrum"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20240;
            _autoScaling.HelpContext = 20245;
        }

        /// <summary>
        /// Linear error bindings use plain double parameters for the reference value and scale per
        /// division, and the Log/Lin key stays visible so the user can switch back.
        /// </summary>
        private void BindLinErrVsSubcarr()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValueLinErrVsSubcarr"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivLinErrVsSubcarr"] as IDoubleParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSubcarrier"] as IEnumParameter;
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = true;
            _refValue.HelpContext = 20226;
            _scalePerDiv.HelpContext = 20232;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionLinErrVsSubcarr"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingLinErrVsSubcarr"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20237;
            _autoScaling.HelpContext = 20242;
        }

        /// <summary>
        /// Log counterpart of BindLinErrVsSubcarr; same reference position and auto-scaling help
        /// contexts, with the Log help contexts for the reference value and scale per division.
        /// </summary>
        private void BindLogErrVsSubcarr()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValueLogErrVsSubcarr"] as IRelativeAmplitudeParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivLogErrVsSubcarr"] as IRelativeAmplitudeParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSubcarrier"] as IEnumParameter;
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = true;
            _refValue.HelpContext = 20225;
            _scalePerDiv.HelpContext = 20231;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionLogErrVsSubcarr"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingLogErrVsSubcarr"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20237;
            _autoScaling.HelpContext = 20242;
        }

        /// <summary>
        /// Same layout as the linear subcarrier binding, with the symbol parameters and the symbol
        /// scale-type parameter on the key.
        /// </summary>
        private void BindLinErrVsSymbol()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValueLinErrVsSymbol"] as IDoubleParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivLinErrVsSymbol"] as IDoubleParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSymbol"] as IEnumParameter;
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = true;
            _refValue.HelpContext = 20226;
            _scalePerDiv.HelpContext = 20232;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionLinErrVsSymbol"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingLinErrVsSymbol"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20237;
            _autoScaling.HelpContext = 20242;
        }

        /// <summary>
        /// Sets every parameter before any visibility, unlike the other binds; the end state is the
        /// same.
        /// </summary>
        private void BindLogErrVsSymbol()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValueLogErrVsSymbol"] as IRelativeAmplitudeParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivLogErrVsSymbol"] as IRelativeAmplitudeParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSymbol"] as IEnumParameter;
            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionLogErrVsSymbol"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingLogErrVsSymbol"] as IBooleanParameter;
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = true;
            _refValue.HelpContext = 20225;
            _scalePerDiv.HelpContext = 20231;
            _YScaleTypeButton.HelpContext = 20246;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20237;
            _autoScaling.HelpContext = 20242;
        }

        /// <summary>
        /// Power binds use an absolute amplitude reference value and hide the scale-type key.
        /// </summary>
        private void BindPowerVsSubcarr()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValuePowerVsSubcarr"] as IAmplitudeParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivPowerVsSubcarr"] as IRelativeAmplitudeParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSubcarrier"] as IEnumParameter;
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = false;
            _refValue.HelpContext = 20230;
            _scalePerDiv.HelpContext = 20236;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionPowerVsSubcarr"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingPowerVsSubcarr"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20241;
            _autoScaling.HelpContext = 20245;
        }

        /// <summary>
        /// Symbol counterpart of BindPowerVsSubcarr, sharing its help contexts.
        /// </summary>
        private void BindPowerVsSymbol()
        {
            _refValue.SelectedDataParameter = _dataDictionary["YRefValuePowerVsSymbol"] as IAmplitudeParameter;
            _scalePerDiv.SelectedDataParameter = _dataDictionary["YScaleDivPowerVsSymbol"] as IRelativeAmplitudeParameter;
            _YScaleTypeButton.SelectedEnumParameter = _dataDictionary["YScaleTypeErrVsSymbol"] as IEnumParameter;
            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _YScaleTypeButton.Visible = false;
            _refValue.HelpContext = 20230;
            _scalePerDiv.HelpContext = 20236;
            _YScaleTypeButton.HelpContext = 20246;

            _refPosition.SelectedEnumParameter = _dataDictionary["YRefPositionPowerVsSymbol"] as IEnumParameter;
            _autoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScalingPowerVsSymbol"] as IBooleanParameter;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;
            _refPosition.HelpContext = 20241;
            _autoScaling.HelpContext = 20245;
        }

        /// <summary>
        /// Peak/average view has no scale settings, so all keys are hidden.
        /// </summary>
        private void BindPeakAverageView()
        {
            DisableScaleKey();
        }

        /// <summary>
        /// Hides all five keys but leaves their parameter bindings in place; only three help
        /// contexts are reset, and reference position and auto-scaling keep the values from the
        /// last bind.
        /// </summary>
        private void DisableScaleKey()
        {
            _refValue.Visible = false;
            _scalePerDiv.Visible = false;
            _YScaleTypeButton.Visible = false;
            _refPosition.Visible = false;
            _autoScaling.Visible = false;
            _refValue.HelpContext = 20225;
            _scalePerDiv.HelpContext = 20231;
            _YScaleTypeButton.HelpContext = 20246;
        }

        #endregion Private Methods

    }
}
