/*
 * Points the X-scale softpanel keys (reference value, scale per division, reference position and
 * auto-scale, inherited from the base class) at the per-trace parameters for the selected view and
 * result window of the multi-stream WLAN EVM measurement. The constructor reads the view container
 * from its arguments, fetches the radio standard, MIMO type, view selection, FFT/SEM enable and
 * EVM-vs-symbol view-type parameters, then binds once. BindScalePanel picks a Bind method by view;
 * those methods build dictionary keys from a "MIMO_" or "MIMOSeg2_" prefix, a setting name and a
 * TRACE_VIEW_NAMES entry. ConnectEvents rebinds on window or view changes.
 */
namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SAPhysics;
    using Agilent.SA.Measurements.WlanEvm;
    using Agilent.SA.Types;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Dsp;

    /// <summary>
    /// This will be the main port for the adoption of XScalePanelInfo
    /// Try to keep all visibling logic in this class
    /// </summary>
    public class EvmMimoXScalePanelInfo : XScalePanelInfo
    {
        /// <summary>
        /// Taken from the constructor arguments; its current view's selected window chooses which
        /// array element each Bind method uses. It stays null when no argument is a
        /// WLANEvmMimoViewContainer, and ConnectEvents then skips the window-change subscription.
        /// </summary>
        private WLANEvmMimoViewContainer _measViewContainer;
        IEnumParameter _radioStd;
        IEnumParameter _mimoType;
        IEnumParameter _viewSelected;
        /// <summary>
        /// Read only by CalculateParameterIndex, where it splits the EvmVsCarriers view between two
        /// trace-name indexes.
        /// </summary>
        IEnumParameter _evsViewType;
        /// <summary>
        /// Checked only for the two constellation views; when it is false, BindScalePanel binds
        /// nothing for them, so the keys keep their previous parameters and visibility.
        /// </summary>
        IBooleanParameter _fftSemEnabled;
        /// <summary>
        /// Initializes a new instance of the <see cref="EvmMimoXScalePanelInfo"/> class.
        /// </summary>
        /// <param name="data">An instance of data dictionary.</param>
        /// <param name="args">Arguments.</param>
        public EvmMimoXScalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "XScale";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.XScale);
            // Arguments are handled in their given order: a container is stored and an event
            // handler is run at once. Other argument types are ignored.
            foreach (object o in args) 
            {
                if (o is WLANEvmMimoViewContainer) 
                {
                    _measViewContainer = o as WLANEvmMimoViewContainer;
                } 
                else if (o is EventHandler) 
                {
                    EventHandler viewSelectionChanged = o as EventHandler;
                    if (viewSelectionChanged != null)
                    {
                        // The handler runs synchronously with this panel as sender, before the
                        // dictionary lookups below, so at that moment the parameter fields are
                        // still unset.
                        viewSelectionChanged(this, EventArgs.Empty);
                    }
                } 
            }

            // These lookups have to come before BindScalePanel below, because every binding path
            // reads the view selection and most also read the radio standard, MIMO type or the
            // FFT/SEM flag.
            _radioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            _mimoType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MimoType);
            _viewSelected = _dataDictionary.SafeGet<IEnumParameter>(WlanEvm.NameStrings.ViewSelect);
            _fftSemEnabled = _dataDictionary.SafeGet<IBooleanParameter>(WlanEvm.NameStrings.EnableFftSem);

            _evsViewType = _dataDictionary.SafeGet<IEnumParameter>("MimoEvmVsSymbolViewType");
            // Binds the keys once so they point at the right parameters as soon as the panel
            // exists; ConnectEvents binds again when events are attached.
            BindScalePanel(this, EventArgs.Empty);
        }

        #region Private Methods

        /// <summary>
        /// Maps the current view to an index into WlanEvmMimo.TRACE_VIEW_NAMES, which selects which
        /// family of scale parameter arrays to use. Views not listed here leave the result at -1.
        /// Its two callers, BindEvmScalePanel and BindFlatnessScalePanel, reach it only with views
        /// that are listed.
        /// </summary>
        private int CalculateParameterIndex()
        {
            int paraIndex = -1;

            switch ((ViewSelect)_viewSelected.Value)
            {
                case ViewSelect.FrequencyResponse:
                    paraIndex = 0;
                    break;
                case ViewSelect.EvmVsCarrierStreams:
                    paraIndex = 1;
                    break;
                case ViewSelect.EvmVsCarriers:
                    // When the EVM-vs-symbol view type is Streams, the view uses index 2. Any
                    // other value, such as Channels, uses index 9, so the two view types keep
                    // separate scale settings.
                    if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.Streams)
                    {
                        paraIndex = 2;
                    }
                    else
                    {
                        paraIndex = 9;
                    }
                    break;
                case ViewSelect.EqImpulse:
                    paraIndex = 3;
                    break;
                case ViewSelect.ConstellationIq:
                    paraIndex = 5;
                    break;
                // These three views share index 4 and so edit the same parameter arrays.
                case ViewSelect.EvmVsSymbolStreams:
                case ViewSelect.EvmVsSymbolChannels:
                case ViewSelect.RmsEvm:
                    paraIndex = 4;
                    break;
            }

            return paraIndex;
        }
        /// <summary>
        /// Builds the reference-position rotary with Left, Center and Right entries mapped to
        /// XRefPositionIQ values. The enum parameter it edits is not set here; each Bind method
        /// attaches one through SelectedEnumParameter.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.Down;
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Enter;
            _refPosition.Name = "_refPosition";
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement(SoftpanelResources.Left, XRefPositionIQ.ReferencePositionLeft);
            _refPosition.AddElement(SoftpanelResources.Center, XRefPositionIQ.ReferencePositionCenter);
            _refPosition.AddElement(SoftpanelResources.Right, XRefPositionIQ.ReferencePositionRight);
            _refPosition.HelpContext = 9504;
        }
        /// <summary>
        /// Has the EventHandler signature so it can be subscribed directly to the window-change and
        /// view-change events. Its sender and event arguments are ignored, which is why the
        /// constructor passes (this, Empty) and ConnectEvents passes (null, null).
        /// </summary>
        private void BindScalePanel(object sender, EventArgs e)
        {
            switch ((ViewSelect)_viewSelected.Value)
            {
                case ViewSelect.FrequencyResponse:
                    BindFreqRespScalePanel();
                    break;
                case ViewSelect.EqImpulse:
                    BindEqImplScalePanel();
                    break;
                case ViewSelect.EvmVsCarrierStreams:
                case ViewSelect.EvmVsCarriers:
                    BindEvmScalePanel();
                    break;
                case ViewSelect.ConstellationIq:
                case ViewSelect.ConstellationOnePlusQ:
                    // The constellation views get scale keys only when FFT/SEM is enabled, and
                    // both views then share the FFT/SEM parameter arrays.
                    if (_fftSemEnabled.Value)
                    {
                        BindFFTSEMScalePanel();
                    }
                    break;
                case ViewSelect.EvmVsSymbolStreams:
                case ViewSelect.EvmVsSymbolChannels:
                case ViewSelect.RmsEvm:
                    BindFlatnessScalePanel();
                    break;
                // Any view not handled above hides all four keys.
                default:
                    BindEmptyWindow();
                    break;
            }
            // These assignments run after every branch. Any ActiveFunction or help context set
            // inside the Bind method is therefore replaced by the values here.
            ActiveFunction = _refValue;

            HelpContext = 9501;

            _refValue.HelpContext = 9502;
            _scalePerDiv.HelpContext = 9503;
            _refPosition.HelpContext = 9504;
            _autoScaling.HelpContext = 9505;
        }
        private void BindFreqRespScalePanel()
        {
            // SelectedWindow is converted to an int and reduced by one, so window 1 reads element
            // 0 of the per-window selection arrays.
            int viewIndex = (int)_measViewContainer.CurrentView.SelectedWindow - 1;

            // The stream count is used as the row length of a row-major table of stream and
            // channel pairs in the arithmetic below.
            int numStreams = WlanEvmMimo.GetChannelStreamNumber(_mimoType);
            
            IIntParameterArray strmNumArray = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
            IIntParameterArray chanNumArray = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
            IIntParameterArray segSelectArray = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");

            int strmPara = strmNumArray[viewIndex].Value;              //the selected stream index from gui
            int chanPara = chanNumArray[viewIndex].Value;              //the selected channel index from gui
            int segPara = segSelectArray[viewIndex].Value;             //the selected segment index, 1: freq segmenation 1, 2: freq segmentaiton 2

            // Stream and channel selections are 1-based. With numStreams 2, stream 2 and channel 1
            // give (2-1)*2 + (1-1) = 2, and stream 1 and channel 2 give 1.
            int arrayIndex = (strmPara - 1) * numStreams + (chanPara - 1);

            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;

            // Only the value 2 selects the "MIMOSeg2_" arrays. The value 1 or any other value
            // falls through to the "MIMO_" arrays.
            if (segPara == 2)
            {
                // Each key is a prefix, a setting name and the frequency-response trace name
                // joined together. All four keys use the same arrayIndex, so they edit the same
                // stream and channel pair.
                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
                _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
                _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
            }
            else
            {
                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
                _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
                _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FrequencyResponse])[arrayIndex];
            }

            ActiveFunction = _refValue;
            HelpContext = 58039;
            _refValue.HelpContext = 58040;
            _scalePerDiv.HelpContext = 58044;
            _refPosition.HelpContext = 58047;
            _autoScaling.HelpContext = 58050;
        }
        /// <summary>
        /// Follows the same steps as BindFreqRespScalePanel, but reads the equalizer-impulse
        /// selection arrays and uses the EqualizerImpulseResponse trace name. Because segPara 2
        /// selects the "MIMOSeg2_" prefix, each segment keeps its own scale per stream and channel
        /// pair.
        /// </summary>
        private void BindEqImplScalePanel()
        {
            int viewIndex = (int)_measViewContainer.CurrentView.SelectedWindow - 1;
            
            int numStreams = WlanEvmMimo.GetChannelStreamNumber(_mimoType);
            
            IIntParameterArray strmNumArray = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
            IIntParameterArray chanNumArray = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
            IIntParameterArray segSelectArray = _dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");

            int strmPara = strmNumArray[viewIndex].Value;              //the selected stream index from gui
            int chanPara = chanNumArray[viewIndex].Value;              //the selected channel index from gui
            int segPara = segSelectArray[viewIndex].Value;             //the selected segment index, 1: freq segmenation 1, 2: freq segmentaiton 2
            
            int arrayIndex = (strmPara - 1) * numStreams + (chanPara - 1);

            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;

            if (segPara == 2)
            {
                _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
                _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
                _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
            }
            else
            {
                _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
                _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
                _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.EqualizerImpulseResponse])[arrayIndex];
            }

            ActiveFunction = _refValue;
            HelpContext = 9501;
            _refValue.HelpContext = 9502;
            _scalePerDiv.HelpContext = 9503;
            _refPosition.HelpContext = 9504;
            _autoScaling.HelpContext = 9505;
        }
        /// <summary>
        /// Picks array elements by result window alone, with no stream or channel arithmetic. The
        /// trace name comes from CalculateParameterIndex, so the two EVM views, and the two
        /// EvmVsCarriers view types, bind different arrays.
        /// </summary>
        private void BindEvmScalePanel()
        {
            int viewIndex = (int)_measViewContainer.CurrentView.SelectedWindow - 1;

            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;

            // In this case windows from the third onward move to the "MIMOSeg2_" arrays, counted
            // again from zero. Window 4 gives viewIndex 3 and reads element 1 of the Seg2 arrays,
            // while window 2 gives viewIndex 1 and reads element 1 of the MIMO_ arrays.
            if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.Vht && (WlanMimoType)_mimoType.Value == WlanMimoType.Dl && viewIndex >= 2)  //MU-MIMO seg2 EVM 
            {
                _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
                _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
                _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
            }
            else 
            {
                _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
                _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
                _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
            }

            ActiveFunction = _refValue;
            HelpContext = 58039;

            // Help contexts differ between the two EVM views. These are the only views that reach
            // this method, so each call sets one of the two groups.
            if ((ViewSelect)_viewSelected.Value == ViewSelect.EvmVsCarrierStreams)
            {
                _refValue.HelpContext = 58041;
                _scalePerDiv.HelpContext = 58045;
                _refPosition.HelpContext = 58048;
                _autoScaling.HelpContext = 58051;
            }
            else if ((ViewSelect)_viewSelected.Value == ViewSelect.EvmVsCarriers)
            {
                _refValue.HelpContext = 58042;
                _scalePerDiv.HelpContext = 58046;
                _refPosition.HelpContext = 58049;
                _autoScaling.HelpContext = 58052;
            }

        }
        /// <summary>
        /// Has no segment branch: it always uses the "MIMO_" FFT/SEM arrays indexed by window. It
        /// sets no help contexts, so the values assigned after the switch in BindScalePanel apply.
        /// </summary>
        private void BindFFTSEMScalePanel()
        {
            int viewIndex = (int)_measViewContainer.CurrentView.SelectedWindow - 1;

            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;

            _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FFTandSEM])[viewIndex];
            _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FFTandSEM])[viewIndex];
            _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FFTandSEM])[viewIndex];
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[(int)PARAMETER_ARRAY_INDEX.FFTandSEM])[viewIndex];

            ActiveFunction = _refValue;
        }
        /// <summary>
        /// Uses the same Seg2 window rule as BindEvmScalePanel. CalculateParameterIndex returns 4
        /// for all three views that reach this method, so they share one array family.
        /// </summary>
        private void BindFlatnessScalePanel()
        {
            int viewIndex = (int)_measViewContainer.CurrentView.SelectedWindow - 1;

            _refValue.Visible = true;
            _scalePerDiv.Visible = true;
            _refPosition.Visible = true;
            _autoScaling.Visible = true;

            if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.Vht && (WlanMimoType)_mimoType.Value == WlanMimoType.Dl && viewIndex >= 2)  //MU-MIMO seg2 Flatness
            {
                _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
                _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
                _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex - 2];
            }
            else 
            {
                _refValue.SelectedDataParameter       = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
                _scalePerDiv.SelectedDataParameter    = _dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
                _refPosition.SelectedEnumParameter    = _dataDictionary.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
                _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[CalculateParameterIndex()])[viewIndex];
            }

            ActiveFunction = _refValue;
            // The panel and all four keys get the same help context here.
            HelpContext = 10000;
            _refValue.HelpContext = 10000;
            _scalePerDiv.HelpContext = 10000;
            _refPosition.HelpContext = 10000;
            _autoScaling.HelpContext = 10000;
        }
        /// <summary>
        /// Hides the four keys but keeps their bound parameters. A later bind to a supported view
        /// makes them visible again.
        /// </summary>
        private void BindEmptyWindow()
        {
            _refValue.Visible = false;
            _scalePerDiv.Visible = false;
            _refPosition.Visible = false;
            _autoScaling.Visible = false;

            ActiveFunction = _refValue;
            HelpContext = 9501;

            _refValue.HelpContext = 9502;
            _scalePerDiv.HelpContext = 9503;
            _refPosition.HelpContext = 9504;
            _autoScaling.HelpContext = 9505;
        }
        #endregion

        #region ConnectEvents DisconnectEvents
        /// <summary>
        /// Handles connections to events
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class connects its own events first, and then this panel adds its rebinding
            // handlers.
            base.ConnectEvents();
            if (_measViewContainer != null) 
            {
                // The window-change subscription is made only when the current view is a
                // ResultsView. Otherwise only view-selection changes trigger rebinding.
                ResultsView view = _measViewContainer.CurrentView as ResultsView;
                if (view != null)
                {
                    view.ActiveResultWindowChanged += BindScalePanel;
                }
            }
            _viewSelected.AfterValueChanged += BindScalePanel;
            // Rebinds at once so that changes made while the events were disconnected take effect
            // without waiting for the next event.
            BindScalePanel(null, null);
        }
        /// <summary>
        /// Clear event handlers to objects that are not being disposed.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Removes the same two handlers that ConnectEvents added, so BindScalePanel stops
            // running on window or view changes.
            base.DisconnectEvents();
            if (_measViewContainer != null)
            {
                ResultsView view = _measViewContainer.CurrentView as ResultsView;
                if (view != null)
                {
                    view.ActiveResultWindowChanged -= BindScalePanel;
                }
            }
            _viewSelected.AfterValueChanged -= BindScalePanel;
        }
        #endregion
    }
}
