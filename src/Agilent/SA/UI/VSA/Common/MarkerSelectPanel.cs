/*
 * Builds three soft-key panels that act on markers. MarkerSelectPanel makes one one-of-N key per
 * marker and binds the set to a marker-selection parameter. It watches each marker's trace-number
 * parameter so that each key's supplemental text shows that marker's mode, trace and reference.
 * RelativeMarkerSelectPanel reuses those keys but rebinds them to the active marker's reference
 * parameter, and disables the key for the active marker itself. MarkerToPanel offers immediate
 * actions that apply the active marker to tuning settings, and enables them from marker and x-axis
 * state. InitializePanel must run before ConnectEvents, because the event loops take their length
 * from the key array it allocates.
 */
using System;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

using Agilent.SA.Measurements.VSA;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.UI.VSA.Common
{
    class MarkerSelectPanel : MarkerDependentPanel
    {
        /// <summary>
        /// Allocated in InitializePanel with NumMarkers slots; slot i holds the key for marker
        /// number i + 1.
        /// </summary>
        protected IImmediateActionSoftKeyInfo[] _markers; 

        public MarkerSelectPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        /// <summary>
        /// Fills every slot of _markers, so the array must already be allocated. keyType needs a
        /// parameterless constructor and must implement IImmediateActionSoftKeyInfo, or the as cast
        /// yields null. Example: a template with {0} gives the label for marker 3 when i is 2, and
        /// ButtonData is also 3.
        /// </summary>
        protected virtual void CreateMarkerKeys(Type keyType)
        {
            string strLabel = KeyLabelTemplate;
            for (int i = 0; i < _markers.Length; i++)
            {
                _markers[i]           = Activator.CreateInstance(keyType) as IImmediateActionSoftKeyInfo;
                _markers[i].Name      = String.Format("_markers[{0}]",i);
                _markers[i].ButtonStyle = ImmediateActionStyle.KeyMenu;
                _markers[i].LabelText1 = String.Format(strLabel, i + 1);
                // ButtonData keeps the 1-based marker number, which RelativeMarkerSelectPanel
                // compares against ActiveMkrInx.
                _markers[i].ButtonData = i + 1;
                _markers[i].Click      = new EventHandler(OnButtonClick);
                _markers[i].HelpContext = -1;
                Add(_markers[i]);
            }
        }

        #region Set up the panel
        protected override void InitializePanel()
        {
            base.InitializePanel();
            
            HelpContext = 25724;
            // Sizing the array here fixes the key count that CreateMarkerKeys, ConnectEvents,
            // DisconnectEvents and UpdateSupplementalInfo all index by.
            _markers = new IImmediateActionSoftKeyInfo[NumMarkers];

            CreateMarkerKeys(typeof(OneOfNSelectionSoftKeyInfo));

            // OneOfNInfoList takes IOneOfNSelectionInfo items, so the keys are copied into an
            // array of that type; binding it to Param makes the keys one set of choices for that
            // parameter.
            IOneOfNSelectionInfo[] bi = new IOneOfNSelectionInfo[_markers.Length];
            for (int i = 0; i < _markers.Length; i++)
            {
                bi[i] = _markers[i];
            }
            // This becomes entry 0 of OneOfNInfoListCollection, which RelativeMarkerSelectPanel
            // later rebinds.
            OneOfNInfoList oninfo = new OneOfNInfoList(bi);
            oninfo.BindParameter = Param;
            OneOfNInfoListCollection.Add(oninfo);
        }

        private string KeyLabelTemplate
        {
            // Looks up resources by the runtime type, so a subclass reads its own label template.
            get { return Resources(GetType()).GetString("_markers_LabelText1"); }
        }

        /// <summary>
        /// Virtual so that RelativeMarkerSelectPanel can bind the keys to a different parameter.
        /// </summary>
        protected virtual IParameter Param
        {
            get { return _dataDictionary[NameStringMarker.SelectedMarker] as IParameter; }
        }

        protected ResourceManager ResourceMgr
        {
            // Creates a new ResourceManager on each access, always for MarkerSelectPanel's
            // resources.
            get { return new ResourceManager(typeof (MarkerSelectPanel)); }
        }

        #endregion

        #region Connect events

        /// <summary>
        /// Marker numbers run 1..Length here because MkrKey takes a 1-based marker number; handlers
        /// then map back to a 0-based slot.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            //monitor our deps for changes
            for (int i = 1; i <= _markers.Length; i++)
            {
                IIntParameter p = MkrKey(NameStringMarker.MarkerTraceNum, i) as IIntParameter;
                p.AfterValueChanged += OnMarkerTrcChanged;
                // Calling the handler at once fills in each key's supplemental text without
                // waiting for a value change.
                OnMarkerTrcChanged(p, null);
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            for (int i = 1; i <= _markers.Length; i++)
            {
                IIntParameter p = MkrKey(NameStringMarker.MarkerTraceNum, i) as IIntParameter;
                // Skips markers whose trace parameter is absent.
                if (p != null)
                {
                    p.AfterValueChanged -= OnMarkerTrcChanged;
                }
            }
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Only returns to the previous panel; nothing is written to a parameter here.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            Previous();
        }

        protected override void OnMarkerModeChanged(object sender, EventArgs e)
        {
            base.OnMarkerModeChanged(sender, e);
            // The value from MeasUtil.KeyTrace on the changed parameter's key is used as the
            // 0-based slot into _markers.
            UpdateSupplementalInfo(MeasUtil.KeyTrace(((IParameter)sender).Key));
        }

        private void OnMarkerTrcChanged(object sender, EventArgs e)
        {
            UpdateSupplementalInfo(MeasUtil.KeyTrace(((IParameter)sender).Key));
        }

        #endregion

        /// <summary>
        /// Overridden as empty so that showing this panel again leaves the marker state unchanged.
        /// </summary>
        protected override void TurnOnMarker()
        {
            //Do nothing, no changes to be made when we re-display the panel
        }

        /// <summary>
        /// mkrIdx is 0-based; each MkrKey lookup adds 1. Mode Off formats the Off template with the
        /// mode name; Delta formats the Delta template with the reference-marker parameter and
        /// trace; any other mode formats the On template with the mode name and trace.
        /// </summary>
        private void UpdateSupplementalInfo(int mkrIdx)
        {
            ResourceManager  res      = ResourceMgr;
            IEnumParameter   mkrMode  = MkrKey(NameStringMarker.MarkerMode, mkrIdx + 1) as IEnumParameter;
            // The resource key is "MarkerMode_" followed by the enum name, for example
            // MarkerMode_Off.
            string           modeStr  = ResString(res, "MarkerMode_" + (MarkerMode)mkrMode.Value);

            if ((MarkerMode)mkrMode.Value == MarkerMode.Off)
            {
                string template = ResString(res, "_markers_SupplementalTemplateOff");
                _markers[mkrIdx].SupplementalText = String.Format(template, modeStr);
            }
            else
            {
                IIntParameter mkrTrc = MkrKey(NameStringMarker.MarkerTraceNum, mkrIdx + 1) as IIntParameter;
                if ((MarkerMode)mkrMode.Value == MarkerMode.Delta)
                {
                    IIntParameter refMkrIdx = MkrKey(NameStringMarker.MarkerRef, mkrIdx + 1) as IIntParameter;

                    string template = ResString(res, "_markers_SupplementalTemplateDelta");
                    _markers[mkrIdx].SupplementalText = String.Format(template, refMkrIdx, mkrTrc.Value);
                }
                else
                {
                    string template = ResString(res, "_markers_SupplementalTemplateOn");
                    _markers[mkrIdx].SupplementalText = String.Format(template, modeStr, mkrTrc.Value);
                }
            }
        }

     }

    class RelativeMarkerSelectPanel : MarkerSelectPanel
    {
        public RelativeMarkerSelectPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
    
        protected override void InitializePanel()
        {
            base.InitializePanel();

            HelpContext = 25732;
        }

        protected override IParameter Param
        {
            // Uses the single-argument MkrKey form for the reference-marker parameter.
            get { return MkrKey(NameStringMarker.MarkerRef); }
        }

        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(MarkerSelectPanel)); }
        }

        #region Event handling
        /// <summary>
        /// Rebinds list 0 to the current reference parameter and reactivates the page. It then
        /// re-enables every key except the one for the active marker. Example: with active marker
        /// 2, only the key whose ButtonData is 2 is disabled. The boxed int in ButtonData compares
        /// equal to activeMkr by value.
        /// </summary>
        protected override void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);
            //Update our param, so the buttons are bound the the right parameter now.
            OneOfNInfoList onlist = OneOfNInfoListCollection[0];
            onlist.BindParameter = MkrKey(NameStringMarker.MarkerRef);
            SoftPanel.Activate(this, CurrentPage); //Update the MkrToMax key
            //Force an update of the disabled key
            int activeMkr = ActiveMkrInx;
            foreach (IOneOfNSelectionSoftKeyInfo oons in onlist)
            {
                oons.Enabled = (!oons.ButtonData.Equals(activeMkr));
            }
        }

        #endregion
    }

    class MarkerToPanel : MarkerDependentPanel
    {
        private IImmediateActionSoftKeyInfo _mkrToCF;
        private IImmediateActionSoftKeyInfo _mkrToFreqStep;
        private IImmediateActionSoftKeyInfo _mkrToStart;
        private IImmediateActionSoftKeyInfo _mkrToStop;
        private IImmediateActionSoftKeyInfo _deltaToSpan;
        private IImmediateActionSoftKeyInfo _mkrToRefLvl;
        private IImmediateActionSoftKeyInfo _counterToCF;
        private IImmediateActionSoftKeyInfo _deltaToCF;

        /// <summary>
        /// Set from args[1] when it is supplied. OnCounterToCfClick writes the parameter
        /// named by this key.
        /// </summary>
        private string _inputCenterKey = NameStringMeas.InputCenter;

        /// <summary>
        /// When args has a second element, it replaces the center-frequency key; the as cast gives
        /// null if that element is not a string.
        /// </summary>
        public MarkerToPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Demod requires 2 input line selection for frequency, while SA uses center frequency.
            if (args.Length>1)
                _inputCenterKey = args[1] as String;
        }

        /// <summary>
        /// Each action key stores a data-dictionary name in ButtonData, and OnButtonClick uses that
        /// name. Frequency-type keys share freqDisabledClick, and delta-type keys share
        /// deltaDisabledClick. The counter key has no ButtonData, uses its own click handler and
        /// starts disabled.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager res = ResourceMgr;
            EventHandler freqDisabledClick = new EventHandler(OnFreqDisabledClick); //Used for x-axis freq params.
            EventHandler deltaDisabledClick = new EventHandler(OnDeltaDisabledClick); //Used for x-axis delta params.

            HelpContext = 25868;

            _mkrToCF.ButtonStyle    = ImmediateActionStyle.Menu;
            _mkrToCF.ButtonData     = NameStringMarker.MarkerToCF;
            _mkrToCF.Click          = OnButtonClick;
            _mkrToCF.DisabledClick  = freqDisabledClick;
            _mkrToCF.HelpContext    = 25869;
            Add(_mkrToCF);

            _mkrToFreqStep.ButtonStyle   = ImmediateActionStyle.Menu;
            _mkrToFreqStep.ButtonData    = NameStringMarker.MarkerToCFStep;
            _mkrToFreqStep.Click         = OnButtonClick;
            _mkrToFreqStep.DisabledClick = freqDisabledClick;
            _mkrToFreqStep.HelpContext   = 25870;
            Add(_mkrToFreqStep);

            _mkrToStart.ButtonStyle   = ImmediateActionStyle.Menu;
            _mkrToStart.ButtonData    = NameStringMarker.MarkerToStart;
            _mkrToStart.Click         = OnButtonClick;
            _mkrToStart.DisabledClick = freqDisabledClick;
            _mkrToStart.HelpContext   = 25871;
            Add(_mkrToStart);

            _mkrToStop.ButtonStyle   = ImmediateActionStyle.Menu;
            _mkrToStop.ButtonData    = NameStringMarker.MarkerToStop;
            _mkrToStop.Click         = OnButtonClick;
            _mkrToStop.DisabledClick = freqDisabledClick;
            _mkrToStop.HelpContext   = 25872;
            Add(_mkrToStop);

            _deltaToSpan.ButtonStyle   = ImmediateActionStyle.Menu;
            _deltaToSpan.ButtonData    = NameStringMarker.MarkerDeltaToSpan;
            _deltaToSpan.Click         = OnButtonClick;
            _deltaToSpan.DisabledClick = deltaDisabledClick;
            _deltaToSpan.HelpContext   = 25873;
            Add(_deltaToSpan);

            _mkrToRefLvl.ButtonStyle = ImmediateActionStyle.Menu;
            _mkrToRefLvl.ButtonData  = NameStringMarker.MarkerToRef;
            _mkrToRefLvl.Click       = OnButtonClick;
            _mkrToRefLvl.HelpContext = 25874;
            Add(_mkrToRefLvl);

            _counterToCF.ButtonStyle    = ImmediateActionStyle.Menu;
            _counterToCF.Click          = OnCounterToCfClick;
            _counterToCF.DisabledClick  = ButtonNotImplemented;
            _counterToCF.Enabled        = false; //Not implemented in the pres layer, leave disabled.
            _counterToCF.HelpContext    = 25875;
            Add(_counterToCF);

            _deltaToCF.ButtonStyle = ImmediateActionStyle.Menu;
            _deltaToCF.ButtonData = NameStringMarker.MarkerDeltaToCF;
            _deltaToCF.Click = OnButtonClick;
            _deltaToCF.DisabledClick = deltaDisabledClick;
            _deltaToCF.HelpContext = 25876;
            Add(_deltaToCF);
        }

        #region Events

        private void OnButtonClick(object sender, EventArgs args)
        {
            // Expects the sender to be an ImmediateActionButton whose ButtonData is a string
            // naming a VsaImmediateActionInt. That action receives the active marker index.
            ImmediateActionButton but = sender as ImmediateActionButton;
            string bindName = (string)but.ButtonData;
            VsaImmediateActionInt action = _dataDictionary[bindName] as VsaImmediateActionInt;
            action.DoCallback(ActiveMkrInx);
        }
        protected override void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);
            // Enable states depend on the active marker, so they are recomputed whenever it
            // changes.
            RefreshEnable();
        }
        protected override String PanelTitle
        {
            //We have to use a different string for $MKR since the value is always -1 as a value, and needs
            // to be something meaningful.
            get
            {
                // Fills the base title's placeholder with the active marker index.
                return String.Format(base.PanelTitle, ActiveMkrInx);
            }
        }
        private void OnCounterToCfClick(object sender,EventArgs args)
        {
            // Writes the marker count result to the frequency parameter named by _inputCenterKey,
            // which is InputCenter unless the constructor replaced it.
            IFrequencyParameter p = _dataDictionary[_inputCenterKey] as IFrequencyParameter;
            p.Value = Marker.CountResult;
        }
        #endregion

        #region Enabling
        private Boolean IsMkrCount
        {
            get { return Marker.CountValue; }
        }
        private Boolean IsMkrCountValid
        {
            get { return Marker.IsCountValid; }
        }

        /// <summary>
        /// Example: marker on, x-axis frequency, not delta: CF, step, start, stop and ref-level
        /// keys are enabled; both delta keys are disabled; counter-to-CF also needs a counted and
        /// valid result. With the marker off, every key is disabled.
        /// </summary>
        private void RefreshEnable()
        {
            Boolean on   = IsMkrOn;
            Boolean xF   = IsXFreq;
            Boolean xDel = IsXDelta;
         
            //Tuning commands
            _mkrToCF.Enabled      = on && xF;
            _mkrToFreqStep.Enabled= on && xF;
            _mkrToStart.Enabled   = on && xF;
            _mkrToStop.Enabled    = on && xF;
            _deltaToSpan.Enabled  = on && xF && xDel;
            _mkrToRefLvl.Enabled  = on;
            _counterToCF.Enabled  = on && xF && IsMkrCount && IsMkrCountValid;
            _deltaToCF.Enabled    = on && xF && xDel;
        }
        #endregion 

    }
}
