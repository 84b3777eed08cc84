/*
 * Builds the trace-detector soft-key panel for the WLAN EVM MIMO measurement and keeps it in step
 * with the chosen trace and the results view. The outer panel reads shared parameters from the
 * data dictionary. It shows the Stream, Channel, Segment and Page keys only for the view and MIMO
 * combinations that use them. It points the first three at the array element for the current
 * trace. The Select Trace key opens the nested TracePanelInfo, whose keys write the same trace
 * parameter. A trace change moves the view's selected window, and a window change moves the trace,
 * with numbers 2 and 3 swapped both ways.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.MeasUISupport;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    /// <summary>
    /// Soft panel whose keys edit per-trace parameters. Its fields are filled by BindData and
    /// InitializeSoftKeys in the constructor before any event is connected.
    /// </summary>
    class TraceDetectorPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Public static and writable; the nested selection panel likewise offers four trace keys.
        /// </summary>
        public static int MAX_WLAN_EVM_MIMO = 4;

        private IOneOfNBranchSoftKeyInfo m_selectTraceKey;
        private IActiveFunctionSoftKeyInfo m_streamIndexKey;
        private IActiveFunctionSoftKeyInfo m_chanIndexKey;
        private IActiveFunctionSoftKeyInfo m_segIndexKey;
        private IActiveFunctionSoftKeyInfo m_pageIndexKey;
        private EnumParameter _mimoType;
        private EnumParameter _viewSelect;
        private EnumParameter _radioStd;
        private IntParameter _selectedTrace;
        /// <summary>
        /// Per-trace parameter arrays, indexed by trace number minus one. Each element is the
        /// parameter the Stream, Channel or Segment key edits while that trace is selected.
        /// </summary>
        private IntParameterArray _currViewStrmArray;
        private IntParameterArray _currViewChanArray;
        private IntParameterArray _currViewSegArray;
        private IntParameter _pageNum;
        /// <summary>
        /// Set only while SelectedWindowChanged runs. It tells SelectedTraceChanged not to write
        /// the window back while the window itself is the source of the change.
        /// </summary>
        private bool selectedWindowChanged;
        /// <summary>
        /// Stays null when no argument is a view container; every window-sync path then does
        /// nothing.
        /// </summary>
        private WLANEvmMimoViewContainer _measViewContainer;


        public TraceDetectorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // If several arguments are view containers, the last one found is kept.
            foreach (var arg in args)
            {
                if (arg is WLANEvmMimoViewContainer)
                {
                    _measViewContainer = arg as WLANEvmMimoViewContainer;
                }
            }
            // BindData must run first, because InitializeSoftKeys reads the bound parameters to
            // decide visibility and to pick array elements.
            this.BindData();
            this.InitializeSoftKeys();
            this.HelpContext = 58054;
        }

        /// <summary>
        /// Looks up the shared parameters by name. The trace parameter and the three arrays are the
        /// same objects the nested panel and the window handlers read and write.
        /// </summary>
        private void BindData()
        {
            _mimoType = _dataDictionary.SafeGet<EnumParameter>(Agilent.SA.Measurements.WlanEvmMimo.NameStrings.MimoType);
            _viewSelect = _dataDictionary.SafeGet<EnumParameter>(Measurements.WlanEvm.NameStrings.ViewSelect);
            _radioStd = _dataDictionary.SafeGet<EnumParameter>("WLANRadioStd");
            _selectedTrace = _dataDictionary.SafeGet<IntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
            _currViewStrmArray = _dataDictionary.SafeGet<IntParameterArray>("WLAN_EVM_Mimo_CurrViewStrmArray");
            _currViewChanArray = _dataDictionary.SafeGet<IntParameterArray>("WLAN_EVM_Mimo_CurrViewChanArray");
            _currViewSegArray = _dataDictionary.SafeGet<IntParameterArray>("WLAN_EVM_Mimo_CurrViewSegArray");
            _pageNum = _dataDictionary.SafeGet<IntParameter>("MimoViewPageNumber");


        }

        private void InitializeSoftKeys()
        {
            // Stream, Channel and Select Trace keys apply only to the EVM and EVMFreq views, and
            // not in DirectMap mode.
            Boolean isMultiChanViewSelected = (((Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.EVM ||
                (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.EVMFreq) && ((WlanMimoType)_mimoType.Value != WlanMimoType.DirectMap));
            // Segment key needs Split or Combo mode, a radio standard for which IsTwo80 holds, and
            // the multi-channel condition above.
            Boolean isMultiSegViewSelected = (((WlanMimoType)_mimoType.Value == WlanMimoType.Split ||
                (WlanMimoType)_mimoType.Value == WlanMimoType.Combo) && Agilent.SA.Measurements.WlanEvm.Utilities.IsTwo80(_radioStd)) && (isMultiChanViewSelected);
            // Because && binds tighter than ||, this reads as (MRC, or Combo with IsTwo80) in a
            // Frontend, FrontendFreq, Impulse or SpatialMap view, or else MRC in the
            // PreCombiningEVM view. For example, Combo without IsTwo80 in the Impulse view gives
            // false.
            Boolean isMultiViewSelected = ((WlanMimoType)_mimoType.Value == WlanMimoType.MRC ||
                ((WlanMimoType)_mimoType.Value == WlanMimoType.Combo) && Agilent.SA.Measurements.WlanEvm.Utilities.IsTwo80(_radioStd)) &&
                ((Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.Frontend || (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.FrontendFreq
                || (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.Impulse || (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.SpatialMap) ||
                ((WlanMimoType)_mimoType.Value == WlanMimoType.MRC) && ((Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.PreCombiningEVM);

            // The trace parameter is 1-based. Trace 1 uses array element 0, and trace 4 uses
            // element 3.
            int index = _selectedTrace.Value - 1;
            m_selectTraceKey = SoftKeyInfoFactory.CreateInstance(m_selectTraceKey);
            // Pressing this key opens the nested trace selection panel instead of editing a value
            // here.
            m_selectTraceKey.BranchContext = new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo.TracePanelInfo));
            m_selectTraceKey.ButtonStyle = OneOfNBranchStyle.Default;
            m_selectTraceKey.SetMultilineLabels(SoftpanelResources.SelectTrace);
            // The readback is the fixed text "1" and is not refreshed when the trace changes.
            m_selectTraceKey.Readback1 = "1";
            m_selectTraceKey.Enabled = true;
            m_selectTraceKey.KeyState = SoftKeyStates.Enabled;
            m_selectTraceKey.Name = "Select Trace";
            m_selectTraceKey.HelpContext = 58055;
            m_selectTraceKey.SelectedDataParameter = _selectedTrace;
            m_selectTraceKey.Visible = isMultiChanViewSelected;
            m_selectTraceKey.Position = 0; this.Add(m_selectTraceKey);

            m_streamIndexKey = SoftKeyInfoFactory.CreateInstance(m_streamIndexKey);
            m_streamIndexKey.ButtonStyle = ActiveFunctionStyle.Default;
            m_streamIndexKey.KeyState = SoftKeyStates.Enabled;
            m_streamIndexKey.SetMultilineLabels("Stream");
            m_streamIndexKey.HelpContext = 58056;
            m_streamIndexKey.Enabled = true;
            // Binds the key to one element of the stream array. SelectedTraceChanged rebinds it
            // whenever the trace changes, so the key always edits the current trace's stream.
            m_streamIndexKey.SelectedDataParameter = _currViewStrmArray[index];
            m_streamIndexKey.Visible = isMultiChanViewSelected;
            m_streamIndexKey.SelectedKeyState = false;
            m_streamIndexKey.Position = 1;
            this.Add(m_streamIndexKey);

            m_chanIndexKey = SoftKeyInfoFactory.CreateInstance(m_chanIndexKey);
            m_chanIndexKey.KeyState = SoftKeyStates.Enabled;
            m_chanIndexKey.SetMultilineLabels("Channel");
            m_chanIndexKey.HelpContext = 58057;
            m_chanIndexKey.UserEnabled = true;
            m_chanIndexKey.Enabled = true;
            m_chanIndexKey.SelectedDataParameter = _currViewChanArray[index];
            m_chanIndexKey.Visible = isMultiChanViewSelected;
            m_chanIndexKey.SelectedKeyState = false;
            m_chanIndexKey.Position = 2;
            this.Add(m_chanIndexKey);

            m_segIndexKey = SoftKeyInfoFactory.CreateInstance(m_segIndexKey);
            m_segIndexKey.ButtonStyle = ActiveFunctionStyle.Default;
            m_segIndexKey.KeyState = SoftKeyStates.Enabled;
            m_segIndexKey.SetMultilineLabels("Segment");
            m_segIndexKey.HelpContext = 58056;
            m_segIndexKey.Enabled = true;
            m_segIndexKey.SelectedDataParameter = _currViewSegArray[index];
            // Segment uses its own, narrower rule, so it can be hidden while Stream and Channel
            // show.
            m_segIndexKey.Visible = isMultiSegViewSelected;
            m_segIndexKey.SelectedKeyState = false;
            m_segIndexKey.Position = 3;
            this.Add(m_segIndexKey);

            m_pageIndexKey = SoftKeyInfoFactory.CreateInstance(m_pageIndexKey);
            m_pageIndexKey.ButtonStyle = ActiveFunctionStyle.Default;
            m_pageIndexKey.KeyState = SoftKeyStates.Enabled;
            m_pageIndexKey.SetMultilineLabels("Page");
            m_pageIndexKey.HelpContext = 58056;
            m_pageIndexKey.Enabled = true;
            m_pageIndexKey.SelectedDataParameter = _pageNum;
            // The Page key binds to a single parameter, not a per-trace element, so it is never
            // rebound on a trace change.
            m_pageIndexKey.Visible = isMultiViewSelected;
            m_pageIndexKey.SelectedKeyState = false;
            m_pageIndexKey.Position = 4;
            this.Add(m_pageIndexKey);

            this.Title = SoftpanelResources.TraceDetector;
            this.Name = "TraceDetectorPanel";
        }

        /// <summary>
        /// Hooks the results view's window changes and the trace parameter. It then runs
        /// SelectedTraceChanged once, so the key bindings, visibility and selected window match the
        /// current state as soon as the panel is shown.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_measViewContainer != null)
            {
                ResultsView results = _measViewContainer.CurrentView as ResultsView;
                if (results != null)
                {
                    // Only a ResultsView raises the window event here. Other view types get
                    // trace-to-window sync but not window-to-trace sync.
                    results.ActiveResultWindowChanged += new EventHandler(SelectedWindowChanged);
                }
            }
            _selectedTrace.AfterValueChanged += new EventHandler(SelectedTraceChanged);
            SelectedTraceChanged(null, null);
        }

        /// <summary>
        /// Undoes ConnectEvents. Removing with a new EventHandler works because C# delegates
        /// compare equal when their target and method match.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_measViewContainer != null)
            {
                ResultsView results = _measViewContainer.CurrentView as ResultsView;
                if (results != null)
                {
                    results.ActiveResultWindowChanged -= new EventHandler(SelectedWindowChanged);
                }
            }

            _selectedTrace.AfterValueChanged -= new EventHandler(SelectedTraceChanged);
        }

        /// <summary>
        /// Re-evaluates key visibility, rebinds the per-trace keys to the new trace's array
        /// elements, then moves the view's selected window. Window numbers swap 2 and 3 relative to
        /// trace numbers, the reverse of the mapping in SelectedWindowChanged.
        /// </summary>
        private void SelectedTraceChanged(object sender, EventArgs e)
        {

            // This repeats the visibility rules from InitializeSoftKeys, because the view or MIMO
            // mode may have changed since the panel was built. The page key's rule is
            // re-evaluated here as well.
            Boolean isMultiChanViewSelected = (((Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.EVM ||
                (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.EVMFreq)
                && ((WlanMimoType)_mimoType.Value != WlanMimoType.DirectMap));
            Boolean isMultiSegViewSelected = (((WlanMimoType)_mimoType.Value == WlanMimoType.Split ||
                (WlanMimoType)_mimoType.Value == WlanMimoType.Combo) && Agilent.SA.Measurements.WlanEvm.Utilities.IsTwo80(_radioStd)) && (isMultiChanViewSelected);
            Boolean isMultiViewSelected = ((WlanMimoType)_mimoType.Value == WlanMimoType.MRC ||
                ((WlanMimoType)_mimoType.Value == WlanMimoType.Combo) && Agilent.SA.Measurements.WlanEvm.Utilities.IsTwo80(_radioStd)) &&
                ((Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.Frontend || (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.FrontendFreq
                || (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.Impulse || (Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.SpatialMap) ||
                ((WlanMimoType)_mimoType.Value == WlanMimoType.MRC) && ((Measurements.WlanEvm.ViewSelect)_viewSelect.Value == Measurements.WlanEvm.ViewSelect.PreCombiningEVM);
            // Same 1-based rule as InitializeSoftKeys; for trace 3, the keys bind to element 2.
            int index = _selectedTrace.Value - 1;

            m_pageIndexKey.Visible = isMultiViewSelected;

            m_selectTraceKey.SelectedDataParameter = _selectedTrace;
            m_selectTraceKey.Visible = isMultiChanViewSelected;

            m_streamIndexKey.SelectedDataParameter = _currViewStrmArray[index];
            m_streamIndexKey.Visible = isMultiChanViewSelected;

            m_chanIndexKey.SelectedDataParameter = _currViewChanArray[index];
            m_chanIndexKey.Visible = isMultiChanViewSelected;

            m_segIndexKey.SelectedDataParameter = _currViewSegArray[index];
            m_segIndexKey.Visible = isMultiSegViewSelected;

            // Skipped when the trace change came from a window change, so the window is not
            // written back to the value it already holds.
            if (!selectedWindowChanged && _measViewContainer != null)
            {
                ResultsView results = _measViewContainer.CurrentView as ResultsView;
                if (results != null)
                {
                    // Detaching first keeps the SelectedWindow assignment below from raising
                    // SelectedWindowChanged, which would set the trace again and re-enter this
                    // method.
                    results.ActiveResultWindowChanged -= new EventHandler(SelectedWindowChanged);
                }
                // Traces 1 and 4 map to windows of the same number. Trace 2 maps to window 3, and
                // trace 3 to window 2. Other values leave the window unchanged.
                if (_selectedTrace.Value == 1 || _selectedTrace.Value == 4)
                {
                    _measViewContainer.CurrentView.SelectedWindow = _selectedTrace.Value;
                }
                else if (_selectedTrace.Value == 2)
                {
                    _measViewContainer.CurrentView.SelectedWindow = 3;
                }
                else if (_selectedTrace.Value == 3)
                {
                    _measViewContainer.CurrentView.SelectedWindow = 2;
                }
                if (results != null)
                {
                    // Reattaches so that later clicks in the view update the trace again.
                    results.ActiveResultWindowChanged += new EventHandler(SelectedWindowChanged);
                }
            }
        }

        /// <summary>
        /// Maps the newly active window back to a trace number, using the inverse of the mapping in
        /// SelectedTraceChanged. For example, window 2 sets trace 3. A window outside 1 to 4 leaves
        /// the trace unchanged.
        /// </summary>
        private void SelectedWindowChanged(object sender, EventArgs e)
        {
            // If setting the trace raises SelectedTraceChanged before this method returns, that
            // call still rebinds the keys but does not move the window.
            selectedWindowChanged = true;
            if (_measViewContainer.CurrentView.SelectedWindow == 1 || _measViewContainer.CurrentView.SelectedWindow == 4)
            {
                _selectedTrace.Value = _measViewContainer.CurrentView.SelectedWindow;
            }
            else if (_measViewContainer.CurrentView.SelectedWindow == 2)
            {
                _selectedTrace.Value = 3;
            }
            else if (_measViewContainer.CurrentView.SelectedWindow == 3)
            {
                _selectedTrace.Value = 2;
            }
            // Cleared afterwards so that a later trace change made from the keys moves the window
            // again.
            selectedWindowChanged = false;
        }


        /// <summary>
        /// Selection panel listing Trace 1 to 4 as one-of-N keys tied to the shared trace
        /// parameter. Pressing a key returns to the previous panel. Which keys are shown depends on
        /// the view and MIMO mode.
        /// </summary>
        private class TracePanelInfo : SoftPanelInfo
        {
            private IEnumParameter _mimoType;
            private IEnumParameter _viewSelected;
            private IIntParameter _currentSelectedTrace;
            private IOneOfNSelectionSoftKeyInfo _trace1;
            private IOneOfNSelectionSoftKeyInfo _trace2;
            private IOneOfNSelectionSoftKeyInfo _trace3;
            private IOneOfNSelectionSoftKeyInfo _trace4;
            private OneOfNInfoList _traceSelections;

            /// <summary>
            /// The trace parameter is fetched after the keys and list exist. It is read only by
            /// OnSelectedTraceChanged, which runs when the panel becomes the active context or when
            /// events are connected.
            /// </summary>
            public TracePanelInfo(IDataDictionary dic)
                : base(dic)
            {
                this.BindData();
                this.CreateSoftKeys();
                this.InitializePanel();

                _currentSelectedTrace = _dataDictionary.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
                this.ActiveContext += new EventHandler(OnSelectedTraceChanged);
            }

            private void BindData()
            {
                _mimoType = _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvmMimo.NameStrings.MimoType);
                _viewSelected = _dataDictionary.SafeGet<IEnumParameter>(Measurements.WlanEvm.NameStrings.ViewSelect);

            }

            /// <summary>
            /// Creates the four keys. Each key's ButtonData is the trace number it stands for.
            /// Traces 3 and 4 start hidden until OnSelectedTraceChanged applies the view and mode
            /// rules.
            /// </summary>
            private void CreateSoftKeys()
            {
                _trace1 = SoftKeyInfoFactory.CreateInstance(_trace1);
                // After a trace is picked, control goes back to the panel that branched here.
                _trace1.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _trace1.ButtonData = 1;
                _trace1.ButtonStyle = ImmediateActionStyle.Default;
                _trace1.SetMultilineLabels("Trace 1");
                _trace1.Name = "_Trace1";
                _trace1.Visible = true;
                _trace1.HelpContext = 10000;

                _trace2 = SoftKeyInfoFactory.CreateInstance(_trace2);
                _trace2.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _trace2.ButtonData = 2;
                _trace2.ButtonStyle = ImmediateActionStyle.Default;
                _trace2.SetMultilineLabels("Trace 2");
                _trace2.Name = "_Trace2";
                _trace2.Visible = true;
                _trace2.HelpContext = 10000;

                _trace3 = SoftKeyInfoFactory.CreateInstance(_trace3);
                _trace3.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _trace3.ButtonData = 3;
                _trace3.ButtonStyle = ImmediateActionStyle.Default;
                _trace3.SetMultilineLabels("Trace 3");
                _trace3.Name = "_Trace3";
                _trace3.Visible = false;
                _trace3.HelpContext = 10000;

                _trace4 = SoftKeyInfoFactory.CreateInstance(_trace4);
                _trace4.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _trace4.ButtonData = 4;
                _trace4.ButtonStyle = ImmediateActionStyle.Default;
                _trace4.SetMultilineLabels("Trace 4");
                _trace4.Name = "_Trace4";
                _trace4.Visible = false;
                _trace4.HelpContext = 10000;

            }

            private void InitializePanel()
            {
                this.Add(_trace1);
                this.Add(_trace2);
                this.Add(_trace3);
                this.Add(_trace4);

                this.Title = SoftpanelResources.SelectTrace;           
                this.Name = "SelectTracePanel";
                // Groups the four keys into one list bound to the trace parameter, so that
                // selecting one key is tied to that parameter's value.
                _traceSelections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _trace1, _trace2, _trace3, _trace4 });
                _traceSelections.BindParameter = _dataDictionary.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
                this.OneOfNInfoListCollection.Add(_traceSelections);
            }

            /// <summary>
            /// Return the keys and list built by CreateSoftKeys and InitializePanel; they are null
            /// until the constructor has run those steps.
            /// </summary>
            protected IOneOfNSelectionSoftKeyInfo Trace1
            {
                get
                {
                    return _trace1;
                }
            }

            protected IOneOfNSelectionSoftKeyInfo Trace2
            {
                get
                {
                    return _trace2;
                }
            }

            protected IOneOfNSelectionSoftKeyInfo Trace3
            {
                get
                {
                    return _trace3;
                }
            }

            protected IOneOfNSelectionSoftKeyInfo Trace4
            {
                get
                {
                    return _trace4;
                }
            }

            protected OneOfNInfoList TraceCollection
            {
                get
                {
                    return _traceSelections;
                }
            }

            /// <summary>
            /// Refreshes the keys when the MIMO mode, view or trace changes, and runs the refresh
            /// once immediately so the panel opens in the current state.
            /// </summary>
            protected override void ConnectEvents()
            {
                base.ConnectEvents();
                _mimoType.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);
                _viewSelected.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);
                _currentSelectedTrace.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);
                OnSelectedTraceChanged(this, null);
            }

            protected override void DisconnectEvents()
            {
                base.DisconnectEvents();
                _mimoType.AfterValueChanged -= new EventHandler(OnSelectedTraceChanged);
                _viewSelected.AfterValueChanged -= new EventHandler(OnSelectedTraceChanged);
                _currentSelectedTrace.AfterValueChanged -= new EventHandler(OnSelectedTraceChanged);
            }

            /// <summary>
            /// Marks the current trace's key as selected and sets which trace keys are visible for
            /// the current view and MIMO mode.
            /// </summary>
            private void OnSelectedTraceChanged(object sender, EventArgs e)
            {
                // All keys go back to Enabled first, so only one key ends up Selected after the
                // switch.
                _trace1.KeyState = SoftKeyStates.Enabled;
                _trace2.KeyState = SoftKeyStates.Enabled;
                _trace3.KeyState = SoftKeyStates.Enabled;
                _trace4.KeyState = SoftKeyStates.Enabled;

                switch (_currentSelectedTrace.Value)
                {
                    // Any value other than 2, 3 or 4, including 0, marks Trace 1 as selected.
                    case 1:
                    default:
                        _trace1.KeyState = SoftKeyStates.Selected;
                        _trace1.ButtonData = 1;
                        break;
                    case 2:
                        _trace2.KeyState = SoftKeyStates.Selected;
                        _trace2.ButtonData = 2;
                        break;
                    case 3:
                        _trace3.KeyState = SoftKeyStates.Selected;
                        _trace3.ButtonData = 3;
                        break;
                    case 4:
                        _trace4.KeyState = SoftKeyStates.Selected;
                        _trace4.ButtonData = 4;
                        break;
                } 

                // Frontend, FrontendFreq and Impulse views show as many traces as the mode uses.
                // For example, CDD shows traces 1 to 3.
                if (((Measurements.WlanEvm.ViewSelect)_viewSelected.Value == Measurements.WlanEvm.ViewSelect.Frontend || (Measurements.WlanEvm.ViewSelect)_viewSelected.Value == Measurements.WlanEvm.ViewSelect.FrontendFreq ||
                (Measurements.WlanEvm.ViewSelect)_viewSelected.Value == Measurements.WlanEvm.ViewSelect.Impulse))
                {
                    // A mode other than Split, CDD or Combo leaves visibility as it was before
                    // this call.
                    if ((WlanMimoType)_mimoType.Value == WlanMimoType.Split)
                    {
                        _trace1.Visible = true;
                        _trace2.Visible = true;
                        _trace3.Visible = false;
                        _trace4.Visible = false;
                    }
                    else if ((WlanMimoType)_mimoType.Value == WlanMimoType.CDD)
                    {
                        _trace1.Visible = true;
                        _trace2.Visible = true;
                        _trace3.Visible = true;
                        _trace4.Visible = false;
                    }
                    else if ((WlanMimoType)_mimoType.Value == WlanMimoType.Combo)
                    {
                        _trace1.Visible = true;
                        _trace2.Visible = true;
                        _trace3.Visible = true;
                        _trace4.Visible = true;
                    }
                }
                else if ((Measurements.WlanEvm.ViewSelect)_viewSelected.Value == Measurements.WlanEvm.ViewSelect.EVM || (Measurements.WlanEvm.ViewSelect)_viewSelected.Value == Measurements.WlanEvm.ViewSelect.EVMFreq)
                {
                    // In the EVM and EVMFreq views, all four traces can be chosen whatever the
                    // MIMO mode.
                    _trace1.Visible = true;
                    _trace2.Visible = true;
                    _trace3.Visible = true;
                    _trace4.Visible = true;
                }
                else
                {
                    // Every other view hides all trace keys.
                    _trace1.Visible = false;
                    _trace2.Visible = false;
                    _trace3.Visible = false;
                    _trace4.Visible = false;
                }
            }
        }
    }
}
