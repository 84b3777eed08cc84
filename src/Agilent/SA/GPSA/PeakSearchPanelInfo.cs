using System;
using System.Collections;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    // SoftpanelInfo constructor arguments are: 
    //   First argument any instrument member variables you want to pass through.
    //   Second argument a hashtable containing the declared parameter groups.
    public class PeakSearchPanelInfo : SoftPanelInfo
    {
        IImmediateActionSoftKeyInfo _nextLeftBtn;
        IImmediateActionSoftKeyInfo _nextRightBtn;
        IImmediateActionSoftKeyInfo _markerDeltaBtn;
        protected IImmediateActionSoftKeyInfo _markerToCFBtn;
        IImmediateActionSoftKeyInfo _nextPeakBtn;
        IImmediateActionSoftKeyInfo _mkrToRefLvlPkAllComboBtn;
        protected IBranchSoftKeyInfo _peakCriteriaBtn;

        protected IBranchSoftKeyInfo _peakTableBtn;
        IImmediateActionSoftKeyInfo _pkToPkBtn;
        IImmediateActionSoftKeyInfo _minSearchBtn;
        IRotarySoftKeyInfo _continuousPeakBtn;
        PeakSearchGroup _peakSearchParam;
        MarkerGroup _markerParam;
        MarkerToGroup _markerToParam;
        SpanGroup _spanParam;
        IBooleanParameter _coupledMarkers;
        IBooleanParameter _spectrogramOn;

        /// <summary>
        /// Constructor
        /// </summary>
        public PeakSearchPanelInfo(IDataDictionary data, object[] args)
            : 	base 	(data, args)
        {
            // The order matters: ExtractArgs must fill the parameter groups before
            // InitializeComponent passes _peakSearchParam to the criteria panel, and BindParams
            // needs the keys that InitializeComponent creates.
            ExtractArgs();
            InitializeComponent();
            BindParams();

            // call this after initializecomponent, so that
            // it won't get overridden.
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// called immediately, after the panel is activated
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // If we have a marker parameter group....
            if (_markerParam != null)
            {
                // If we have a marker parameter group, set the appropriate
                // marker parameter to be our selected object.
                SoftPanelContainer softPanel = ParentControl as SoftPanelContainer;
                if (softPanel != null)
                {
                    // SelectMarker is 1-based while MarkerXPos and MarkerModes are 0-based, so a
                    // selected marker of 1 reads index 0.
                    softPanel.ActiveFunction.SelectedObject = _markerParam.MarkerXPos[_markerParam.SelectMarker.Value - 1];
                }
                // The delta key's state should relalect the marker mode.
                MarkerMode markerMode = (MarkerMode)_markerParam.MarkerModes[_markerParam.SelectMarker.Value - 1].Value;
                // This only pushes the delta key; it never resets it to Normal, so a key pushed
                // earlier stays pushed until SelectMarkerModeChanged runs.
                if (markerMode == MarkerMode.Delta)
                {
                    _markerDeltaBtn.KeyState = SoftKeyStates.Pushed;
                }
            }
        }

        /// <summary>
        /// Extract the class-global members from the constructor args.
        /// </summary>
        private void ExtractArgs()
        {
            // The hashtable of parameter groups is the second constructor argument; when it is
            // absent every group field stays null, and the later null checks skip the span, marker
            // and coupling wiring.
            if (ConstructorArgs != null && ConstructorArgs.Length > 1)
            {
                // If the second argument is not a Hashtable, h is null and the lookups below
                // throw.
                Hashtable h = ConstructorArgs[1] as Hashtable;
                _peakSearchParam = h["PeakSearchGroup"] as PeakSearchGroup;
                _markerParam = h["MarkerGroup"] as MarkerGroup;
                _markerToParam = h["MarkerToGroup"] as MarkerToGroup;
                _spanParam = h["SpanGroup"] as SpanGroup;
            }

            // Unlike the spectrogram state, this uses the plain indexer, and the as cast leaves
            // the field null when the entry is not a boolean parameter.
            _coupledMarkers = _dataDictionary["MarkerCoupledState"] as IBooleanParameter;
            _spectrogramOn = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
        }

        /// <summary>
        /// Bind the panel up to all necessary parameters
        /// </summary>
        private void BindParams()
        {
            //Bind Continuous Peak Search Btn
            _continuousPeakBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ContinuousPeakDisplay");

            // If we have a marker parameter group, set the appropriate
            // marker parameter to be our selected object.
            if (_markerParam != null)
            {
                // ParentControl may not be set yet during construction, so OnActiveContext repeats
                // this selection each time the panel becomes active.
                SoftPanelContainer softPanel = ParentControl as SoftPanelContainer;
                if (softPanel != null)
                {
                    softPanel.ActiveFunction.SelectedObject = _markerParam.MarkerXPos[_markerParam.SelectMarker.Value - 1];
                }
            }

            //Marker Coupling
            if (_coupledMarkers != null)
                OnCoupledMarkersChanged(this, EventArgs.Empty);

            // Spectrogram
            if (_spectrogramOn != null)
                SpectrogramOnValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Connect the data dictionary events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The span, marker, coupling and spectrogram handlers are attached only for groups
            // that were found, and DisconnectEvents keeps the same checks so that each += has a
            // matching -=.
            if (_spanParam != null)
                _spanParam.ZeroSpan.AfterValueChanged += new EventHandler(ZerospanTransition);
            if (_markerParam != null)
            {
                _markerParam.SelectMarker.AfterValueChanged += new EventHandler(SelectMarkerModeChanged);
                // Every marker's mode is watched, not only the selected one, because changing any
                // marker's mode can change whether the selected marker is in delta mode.
                for (int i = 0; i < _markerParam.MarkerModes.Size; ++i)
                {
                    _markerParam.MarkerModes[i].AfterValueChanged += new EventHandler(SelectMarkerModeChanged);
                }
            }
            if (_coupledMarkers != null)
            {
                _coupledMarkers.AfterValueChanged += new EventHandler(OnCoupledMarkersChanged);
            }
            if (_spectrogramOn != null)
                _spectrogramOn.AfterValueChanged += new EventHandler(SpectrogramOnValueChanged);
        }

        /// <summary>
        /// The Spectrogram On parameter value has changed.
        /// </summary>
        private void SpectrogramOnValueChanged(object sender, EventArgs e)
        {
            // If we're in Spectrogram mode, the label on this key changes.
            if (_spectrogramOn.Value)
            {
                // One soft key at position 5 does two jobs: with the spectrogram on it runs Peak
                // Search All Traces, and otherwise it runs Marker To Ref Level. The label, help
                // context and click handler are always swapped together.
                _mkrToRefLvlPkAllComboBtn.ButtonStyle = ImmediateActionStyle.TopRight;
                _mkrToRefLvlPkAllComboBtn.SetMultilineLabels(SoftpanelResources.PeakSearchAllTraces);
                _mkrToRefLvlPkAllComboBtn.HelpContext = 3233;
                _mkrToRefLvlPkAllComboBtn.Click = PeakSearchAllTracesClick;
                _mkrToRefLvlPkAllComboBtn.Enabled = true;
                // The key starts hidden in InitializeComponent, so only this handler makes it
                // visible. BindParams calls this handler only when the spectrogram parameter
                // exists, so without that parameter the key stays hidden.
                _mkrToRefLvlPkAllComboBtn.Visible = true;
            }
            else // not in spectrogram mode, change the key to its original state
            {
                _mkrToRefLvlPkAllComboBtn.ButtonStyle = ImmediateActionStyle.Normal;
                _mkrToRefLvlPkAllComboBtn.SetMultilineLabels(SoftpanelResources.MarkerToRefLvl);
                _mkrToRefLvlPkAllComboBtn.HelpContext = 3239;
                _mkrToRefLvlPkAllComboBtn.Click = MarkerToRefLvlClick;
                _mkrToRefLvlPkAllComboBtn.Enabled = true;
                _mkrToRefLvlPkAllComboBtn.Visible = true;
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_spanParam != null)
                _spanParam.ZeroSpan.AfterValueChanged -= ZerospanTransition;
            if (_markerParam != null)
            {
                // Removing a new delegate works because delegate equality compares the target and
                // the method, so this removes the handler added in ConnectEvents.
                _markerParam.SelectMarker.AfterValueChanged -= new EventHandler(SelectMarkerModeChanged);
                for (int i = 0; i < _markerParam.MarkerModes.Size; ++i)
                {
                    _markerParam.MarkerModes[i].AfterValueChanged -= new EventHandler(SelectMarkerModeChanged);
                }
            }
            if (_coupledMarkers != null)
            {
                _coupledMarkers.AfterValueChanged -= OnCoupledMarkersChanged;
            }
            if (_spectrogramOn != null)
                _spectrogramOn.AfterValueChanged -= SpectrogramOnValueChanged;
        }

        /// <summary>
        /// Initializes this class' control.  Called in its constructor.
        /// </summary>
        void InitializeComponent()
        {
            this.Name = "peaksearchpanel";
            this.Title = SoftpanelResources.PeakSearchTitle;
            this.HelpContext = 3233;

            _nextPeakBtn = SoftKeyInfoFactory.CreateInstance(_nextPeakBtn) as IImmediateActionSoftKeyInfo;
            _nextPeakBtn.Name = "nextpeakkey";
            _nextPeakBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _nextPeakBtn.SetMultilineLabels(SoftpanelResources.NextPeak);
            _nextPeakBtn.HelpContext = 3234;
            _nextPeakBtn.Click = new EventHandler(NextPeakClick);
            _nextPeakBtn.Position = 0;
            this.Add(_nextPeakBtn);

            _nextRightBtn = SoftKeyInfoFactory.CreateInstance(_nextRightBtn) as IImmediateActionSoftKeyInfo;
            _nextRightBtn.Name = "nextrightkey";
            _nextRightBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _nextRightBtn.SetMultilineLabels(SoftpanelResources.NextPeakRight);
            _nextRightBtn.HelpContext = 3235;
            _nextRightBtn.Click = new EventHandler(NextRightClick);
            _nextRightBtn.Position = 1;
            this.Add(_nextRightBtn);

            _nextLeftBtn = SoftKeyInfoFactory.CreateInstance(_nextLeftBtn) as IImmediateActionSoftKeyInfo;
            _nextLeftBtn.Name = "nextleftkey";
            _nextLeftBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _nextLeftBtn.SetMultilineLabels(SoftpanelResources.NextPeakLeft);
            _nextLeftBtn.HelpContext = 3236;
            _nextLeftBtn.Click = new EventHandler(NextLeftClick);
            _nextLeftBtn.Position = 2;
            this.Add(_nextLeftBtn);

            _markerDeltaBtn = SoftKeyInfoFactory.CreateInstance(_markerDeltaBtn) as IImmediateActionSoftKeyInfo;
            _markerDeltaBtn.Name = "markerdeltakey";
            _markerDeltaBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _markerDeltaBtn.SetMultilineLabels(SoftpanelResources.MarkerDelta);
            _markerDeltaBtn.HelpContext = 3237;
            _markerDeltaBtn.Click = new EventHandler(MarkerDeltaClick);
            _markerDeltaBtn.Position = 3;
            this.Add(_markerDeltaBtn);

            _markerToCFBtn = SoftKeyInfoFactory.CreateInstance(_markerToCFBtn) as IImmediateActionSoftKeyInfo;
            _markerToCFBtn.Name = "markertocfkey";
            _markerToCFBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _markerToCFBtn.SetMultilineLabels(SoftpanelResources.MarkerToCF);
            _markerToCFBtn.HelpContext = 3238;
            _markerToCFBtn.Click = new EventHandler(MarkerToCFClick);
            _markerToCFBtn.Position = 4;
            this.Add(_markerToCFBtn);

            _mkrToRefLvlPkAllComboBtn = SoftKeyInfoFactory.CreateInstance(_mkrToRefLvlPkAllComboBtn) as IImmediateActionSoftKeyInfo;
            _mkrToRefLvlPkAllComboBtn.Name = "mkrtoreflvlpkallcombokey";
            _mkrToRefLvlPkAllComboBtn.Enabled = true;
            _mkrToRefLvlPkAllComboBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _mkrToRefLvlPkAllComboBtn.SetMultilineLabels(SoftpanelResources.MarkerToRefLvl);
            _mkrToRefLvlPkAllComboBtn.HelpContext = 3239;
            _mkrToRefLvlPkAllComboBtn.Click = new EventHandler(MarkerToRefLvlClick);
            _mkrToRefLvlPkAllComboBtn.Position = 5;
            _mkrToRefLvlPkAllComboBtn.Visible = false;
            this.Add(_mkrToRefLvlPkAllComboBtn);

            _peakCriteriaBtn = SoftKeyInfoFactory.CreateInstance(_peakCriteriaBtn) as IBranchSoftKeyInfo;
            _peakCriteriaBtn.Name = "peakcrtkey";
            _peakCriteriaBtn.ButtonStyle = BranchStyle.Normal;
            _peakCriteriaBtn.SetMultilineLabels(SoftpanelResources.PeakCriteria);
            _peakCriteriaBtn.HelpContext = 3240;
            _peakCriteriaBtn.BranchContext = new SoftPanelActivationInfo(typeof(PeakCriteriaPanelInfo), new object[] { _peakSearchParam });
            _peakCriteriaBtn.Position = 0;
            this.Add(_peakCriteriaBtn);

            _peakTableBtn = SoftKeyInfoFactory.CreateInstance(_peakTableBtn) as IBranchSoftKeyInfo;
            _peakTableBtn.Name = "peaktablekey";
            _peakTableBtn.ButtonStyle = BranchStyle.Normal;
            _peakTableBtn.SetMultilineLabels(SoftpanelResources.PeakTable);
            _peakTableBtn.HelpContext = 3247;
            _peakTableBtn.BranchContext = new SoftPanelActivationInfo(typeof(PeakTablePanelInfo));
            _peakTableBtn.Position = 1;
            this.Add(_peakTableBtn);

            _continuousPeakBtn = SoftKeyInfoFactory.CreateInstance(_continuousPeakBtn) as IRotarySoftKeyInfo;
            _continuousPeakBtn.Name = "contpeakkey";
            _continuousPeakBtn.ButtonStyle = RotaryStyle.TwoState;
            _continuousPeakBtn.SetMultilineLabels(SoftpanelResources.ContPeakSearch);
            _continuousPeakBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _continuousPeakBtn.HelpContext = 3254;
            _continuousPeakBtn.Position = 2;
            this.Add(_continuousPeakBtn);

            this.AddBlankKey();

            _pkToPkBtn = SoftKeyInfoFactory.CreateInstance(_pkToPkBtn) as IImmediateActionSoftKeyInfo;
            _pkToPkBtn.Name = "pktopkkey";
            _pkToPkBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _pkToPkBtn.SetMultilineLabels(SoftpanelResources.PeakToPeakSearch);
            _pkToPkBtn.HelpContext = 3255;
            _pkToPkBtn.Click = new EventHandler(PkToPkClick);
            _pkToPkBtn.DisabledClick = new EventHandler(OnPkToPkDisabledClick);
            _pkToPkBtn.Position = 4;
            this.Add(_pkToPkBtn);

            _minSearchBtn = SoftKeyInfoFactory.CreateInstance(_minSearchBtn) as IImmediateActionSoftKeyInfo;
            _minSearchBtn.Name = "minsearchkey";
            _minSearchBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _minSearchBtn.SetMultilineLabels(SoftpanelResources.MinSearch);
            _minSearchBtn.HelpContext = 3256;
            _minSearchBtn.Click = new EventHandler(MinSearchClick);
            _minSearchBtn.Position = 5;
            this.Add(_minSearchBtn);
        }


        /// <summary>
        /// The next peak btn was pressed
        /// </summary>
        public void NextPeakClick(Object sender, EventArgs e)
        {
            // Each search action passes the 1-based selected marker number directly, without the
            // -1 used for array indexing.
            _peakSearchParam.DoNextPeak(_markerParam.SelectMarker.Value);
        }
        
        /// <summary>
        /// The next left btn was pressed
        /// </summary>
        public void NextLeftClick(Object sender, EventArgs e)
        {
            _peakSearchParam.DoNextLeft(_markerParam.SelectMarker.Value);           
        }

        /// <summary>
        /// The next right btn was pressed
        /// </summary>
        public void NextRightClick(Object sender, EventArgs e)
        {
            _peakSearchParam.DoNextRight(_markerParam.SelectMarker.Value);          
        }

        /// <summary>
        ///  Marker delta is selected.  Instantiate a marker delta on the active function
        /// </summary>
        public void MarkerDeltaClick(Object sender, EventArgs e)
        {
            _peakSearchParam.DoMarkerDelta(_markerParam.SelectMarker.Value);
            // The key is shown as pushed right away, without waiting for the marker mode change
            // event to confirm delta mode.
            _markerDeltaBtn.KeyState = SoftKeyStates.Pushed;
        }

        ///<summary>
        /// Sets the reference level to the selected marker's value
        /// </summary>
        public void MarkerToRefLvlClick(Object sender, EventArgs e)
        {
            _markerToParam.MkrToRefLvl(_markerParam.SelectMarker.Value);                 
        }

        /// <summary>
        /// This method sets the center frequency to the marker position
        /// </summary>
        public void MarkerToCFClick(Object sender, EventArgs e)
        {
            _markerToParam.MkrToCF(_markerParam.SelectMarker.Value);
        }

        /// <summary>
        /// This method does a minimum search with the selected marker
        /// </summary>
        private void MinSearchClick(Object sender, EventArgs e)
        {
            _peakSearchParam.DoMinSearch(_markerParam.SelectMarker.Value);
        }

        /// <summary>
        /// Do the peak to peak search
        /// </summary>
        private void PkToPkClick(Object sender, EventArgs e)
        {
            _peakSearchParam.DoPkToPk(_markerParam.SelectMarker.Value);
        }

         /// <summary>
        /// This method displays a marker on the maximum of each trace
        /// it is only available when the spectrogram is on and in multichannel mode
        /// </summary>
        public void PeakSearchAllTracesClick(Object sender, EventArgs e)
        {
            _peakSearchParam.DoPeakAll(_markerParam.SelectMarker.Value);
        }

        /// <summary>
        /// When zero span transitions, update the marker to CF menu key
        /// </summary>
        private void ZerospanTransition(object sender, EventArgs e)
        {
            if (_spanParam != null)
            {
                // The marker-to-CF key is disabled in zero span and enabled otherwise; only the
                // key info is updated at this point.
                if (_spanParam.ZeroSpan.Value.Equals(true))
                    _markerToCFBtn.Enabled = false;
                else
                    _markerToCFBtn.Enabled = true;
            }
            // The softkey control may not exist while the panel is not shown. When it does exist,
            // the enabled state is copied to it with SafeBeginInvoke so the control is touched on
            // its UI thread.
            if (_markerToCFBtn.SoftKey != null)
            {
                ControlsHelper.SafeBeginInvoke(_markerToCFBtn.SoftKey, delegate { _markerToCFBtn.SoftKey.Enabled = _markerToCFBtn.Enabled;});                
            }
        }

        /// <summary>
        /// Event handler indicating that the selected marker has changed.
        /// </summary>
        private void SelectMarkerModeChanged(object sender, EventArgs e)
        {
            // The panel has two keys:
            //    Marker Delta - this is a push button that doesn't change with respect to its own state
            //    Delta         - this is a two state key that reflect when a marker is in the Delta mode.
            int i = _markerParam.SelectMarker.Value - 1;    // Since the selected marker is base by 1 while the array is based
                                                            // by 0.
            MarkerMode markerMode = (MarkerMode) _markerParam.MarkerModes[i].Value;
            if (markerMode == MarkerMode.Delta)
            {
                _markerDeltaBtn.KeyState = SoftKeyStates.Pushed;
            }
            else
            {
                _markerDeltaBtn.KeyState = SoftKeyStates.Normal;
            }

            if (_markerDeltaBtn.SoftKey != null)
            {
                // The pushed or normal state is copied to the live control on its UI thread, just
                // as in ZerospanTransition.
                ControlsHelper.SafeBeginInvoke(_markerDeltaBtn.SoftKey, delegate { _markerDeltaBtn.SoftKey.KeyState = _markerDeltaBtn.KeyState; });
            }
        }

        /// <summary>
        /// The value of the marker coupling state changed.  Enable/disable the key appropriately.
        /// </summary>
        private void OnCoupledMarkersChanged(object sender, EventArgs e)
        {
            // The _pkToPkBtn check matters because this handler can run from BindParams; coupled
            // markers disable peak-to-peak search.
            if (_coupledMarkers != null && _pkToPkBtn != null)
            {
                if (_coupledMarkers.Value)
                    _pkToPkBtn.Enabled = false;       // Search pk-pk - disabled in coupled marker mode
                else
                    _pkToPkBtn.Enabled = true;  // Search pk-pk is enabled because marker coupling is off
            }
        }

        /// <summary>
        /// The pkToPk key is disabled (and gray'ed) and the user pressed the key.  Display a message indicating what's going on.
        /// </summary>
        private void OnPkToPkDisabledClick(object sender, EventArgs e)
        {
            // A press on the disabled key only shows the advisory while coupling is on; any other
            // disabled state gives no message.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (_coupledMarkers != null)
            {
                if (_coupledMarkers.Value)
                {
                    // The rule tells the user what to do to enable the key and put the message on the screen. 
                    /*Rule: Marker coupling disabled{Trigger: Marker function, Marker 1, Pk-Pk pressed, CouplMkr is On}
                    {Outcome: Turn off coupled markers, CouplMkr is required, Display advisory message: 'Coupled markers are on.  
                     To search Pk-Pk between peaks, marker coupling must be off'{message=189}} */
                    messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.CoupledMarkersAreOn));
                }
            }
        }
    }
}
