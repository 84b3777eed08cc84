/*
 * Builds softkey panels for the markers of the Cdp1xev measurement and its RL counterpart. The two
 * marker panels fill a map from fixed lookup keys to data-dictionary names. Each also creates a
 * Properties key that opens the matching properties panel, handing it that map and its help IDs in
 * an argument array. The properties panels show a text readback of the selected marker's trace and
 * refresh it when they become active or the selected marker changes. The trace panels offer
 * one-of-N keys bound to the selected marker's entry in a trace enum array, and a separate panel
 * holds one action key configured from its constructor arguments.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Marker panel that looks up data by NameStringMarker names and sends its Properties key to
    /// Cdp1xevMarkerPropertiesPanelInfo.
    /// </summary>
    internal class Cdp1xevMarkerPanelInfo : MarkerPanelInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Cdp1xevMarkerPanelInfo(IDataDictionary data, params object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// The dictionary keys are the fixed names the properties panels index with, such as
        /// m_MarkerStrings["SelectedMarker"] and m_MarkerStrings["MarkerTraceEnum"]. Renaming a key
        /// here without changing those lookups makes the indexer throw KeyNotFoundException. A
        /// fresh dictionary is built on each call, so calling again cannot hit duplicate-key errors
        /// from Add.
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", NameStringMarker.SelectedMarker);
            m_MarkerStrings.Add("CoupleMarkers", NameStringMarker.MarkerCoupling);
            m_MarkerStrings.Add("MarkerTypeEnum", NameStringMarker.MarkerType);
            m_MarkerStrings.Add("ReferenceTo", NameStringMarker.MarkerRefTrace);
            m_MarkerStrings.Add("MarkerTraceEnum", NameStringMarker.MarkerTrace);
        }

        protected override void CreateProperties()
        {
            // These are passed as the params args of the properties panel constructor, so their
            // order is part of the contract with that panel. m_MarkerStrings is read here, so it
            // has to be filled before this runs.
            object[] markerPropArgs = new object[]{
                                                      _propertiesPanelHelpIDs,
                                                      _selectMarkerPanelHelpIDs, 
                                                      _relativeToPanelHelpIDs,
                                                      _selectTracePanelInfo,
                                                      _markerTraceKeyHelpID,
                                                      m_MarkerStrings
                                                  };
            _properties = SoftKeyInfoFactory.CreateInstance(_properties);
            // The activation info names the panel type to open and carries markerPropArgs, which
            // fit that type's (data, params object[] args) constructor.
            _properties.BranchContext = new SoftPanelActivationInfo(typeof (Cdp1xevMarkerPropertiesPanelInfo), markerPropArgs);
            _properties.SetMultilineLabels(SoftpanelResources.Properties);
            _properties.Name = SoftpanelResources.Properties;
            // The key takes the first help ID of the properties panel, so _propertiesPanelHelpIDs
            // must hold at least one element.
            _properties.HelpContext = _propertiesPanelHelpIDs[0];
        }
    }
    
    /// <summary>
    /// Same layout as Cdp1xevMarkerPanelInfo, except that it uses RLNameStringMarker names and
    /// opens RLCdp1xevMarkerPropertiesPanelInfo.
    /// </summary>
    internal class RLCdp1xevMarkerPanelInfo : MarkerPanelInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RLCdp1xevMarkerPanelInfo(IDataDictionary data, params object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// The keys match those of the non-RL panel, so the shared lookups in the properties panels
        /// work for both, and only the data names behind them differ.
        /// </summary>
        protected override void CreateMarkerStrings()
        {
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", RLNameStringMarker.SelectedMarker);
            m_MarkerStrings.Add("CoupleMarkers", RLNameStringMarker.MarkerCoupling);
            m_MarkerStrings.Add("MarkerTypeEnum", RLNameStringMarker.MarkerType);
            m_MarkerStrings.Add("ReferenceTo", RLNameStringMarker.MarkerRefTrace);
            m_MarkerStrings.Add("MarkerTraceEnum", RLNameStringMarker.MarkerTrace);
        }

        protected override void CreateProperties()
        {
            object[] markerPropArgs = new object[]{
                                                      _propertiesPanelHelpIDs,
                                                      _selectMarkerPanelHelpIDs, 
                                                      _relativeToPanelHelpIDs,
                                                      _selectTracePanelInfo,
                                                      _markerTraceKeyHelpID,
                                                      m_MarkerStrings
                                                  };
            _properties = SoftKeyInfoFactory.CreateInstance(_properties);
            // The branch target is the RL properties panel, whose readback decodes RLMarkerTrace
            // values rather than MarkerTrace ones.
            _properties.BranchContext = new SoftPanelActivationInfo(typeof(RLCdp1xevMarkerPropertiesPanelInfo), markerPropArgs);
            _properties.SetMultilineLabels(SoftpanelResources.Properties);
            _properties.Name = SoftpanelResources.Properties;
            _properties.HelpContext = _propertiesPanelHelpIDs[0];
        }
    }
    
    

    /// <summary>
    /// One-of-N panel with five MarkerTrace choices. It writes the choice into the trace entry of
    /// whichever marker is selected and then returns to the previous panel.
    /// </summary>
    internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_PolarButton;
        private IOneOfNSelectionSoftKeyInfo m_cdeButton;
        private IOneOfNSelectionSoftKeyInfo m_chipButton;
        private IOneOfNSelectionSoftKeyInfo m_slotButton;
        private IOneOfNSelectionSoftKeyInfo m_CDPButton;
        private IEnumParameterArray _markerTraceArray;
        private IIntParameter _selectedMarker;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MarkerTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            // The trace array holds one enum parameter per marker, indexed from zero, and the
            // selected marker parameter picks which entry the keys edit.
            _markerTraceArray = data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
            _selectedMarker = data.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker);
            AddKeys();

            // The handler is attached only when the selected marker parameter was found in the
            // dictionary.
            if (_selectedMarker != null)
            {
                // Rebinding on every value change keeps the key group pointed at the marker that
                // is now selected.
                AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            }

            // The binding is also refreshed each time the panel becomes active.
            ActiveContext = delegate { OnSelectedMarkerChanged(this, EventArgs.Empty); };
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTraceTitle;
            Name = SoftpanelResources.MarkerTraceTitle;
            HelpContext = 28242;

            // The "\r\n" splits the label into two lines on the key.
            m_CDPButton = AddOneOfN(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.Power);
            m_cdeButton = AddOneOfN(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.ErrorLc);
            m_chipButton = AddOneOfN(SoftpanelResources.ChipPower);
            m_slotButton = AddOneOfN(SoftpanelResources.SlotPower);
            m_PolarButton = AddOneOfN(SoftpanelResources.Polar);

            // ButtonData ties each key to the MarkerTrace value it stands for in the bound enum
            // parameter.
            m_PolarButton.ButtonData = MarkerTrace.Polar;
            m_cdeButton.ButtonData = MarkerTrace.CdeVsLc;
            m_chipButton.ButtonData = MarkerTrace.ChipPower;
            m_slotButton.ButtonData = MarkerTrace.SlotPower;
            m_CDPButton.ButtonData = MarkerTrace.CdePower;

            // This list is the only group added, which is why OnSelectedMarkerChanged reaches it
            // as OneOfNInfoListCollection[0]. The list order here differs from the order in which
            // the keys were added.
            OneOfNInfoList oneN = new OneOfNInfoList(m_cdeButton, m_chipButton, m_slotButton, m_CDPButton, m_PolarButton);
            OneOfNInfoListCollection.Add(oneN);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.SetMultilineLabels(name);
            // Choosing a trace closes this panel and goes back to the one that opened it.
            key.Click = delegate { Previous(); };
            Add(key);
            return key;
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Marker numbers start at 1 and array indexes at 0, so selected marker 3 binds
            // _markerTraceArray[2].
            OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }

    }

    /// <summary>
    /// RL version of the trace panel, with eight RLMarkerTrace choices, keys explicitly
    /// user-enabled and a different help context.
    /// </summary>
    internal class RLMarkerTracePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_CDPButton;
        private IOneOfNSelectionSoftKeyInfo m_cdeButton;
        private IOneOfNSelectionSoftKeyInfo m_chipButton;
        private IOneOfNSelectionSoftKeyInfo m_symbolPower;
        private IOneOfNSelectionSoftKeyInfo m_evm;
        private IOneOfNSelectionSoftKeyInfo m_phaseError;
        private IOneOfNSelectionSoftKeyInfo m_magError;
        private IOneOfNSelectionSoftKeyInfo m_PolarButton;
        private IEnumParameterArray _markerTraceArray;
        private IIntParameter _selectedMarker;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RLMarkerTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            // The reverse-link panel uses the reverse-link data names here, like
            // RLCdp1xevMarkerPanelInfo, which uses RLNameStringMarker.
            _markerTraceArray = data.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerTrace);
            _selectedMarker = data.SafeGet<IIntParameter>(RLNameStringMarker.SelectedMarker);
            AddKeys();

            if (_selectedMarker != null)
            {
                AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            }

            ActiveContext = delegate { OnSelectedMarkerChanged(this, EventArgs.Empty); };
        }


        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTraceTitle;
            Name = SoftpanelResources.MarkerTraceTitle;
            // This help context differs from the 28242 used by the non-RL trace panel.
            HelpContext = 28556;

            m_CDPButton = AddOneOfN(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.Power);
            m_cdeButton = AddOneOfN(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.ErrorLc);
            m_symbolPower = AddOneOfN(SoftpanelResources.SymbolPower);
            m_chipButton = AddOneOfN(SoftpanelResources.ChipPower);
            m_evm = AddOneOfN(SoftpanelResources.EVM);
            m_phaseError = AddOneOfN(SoftpanelResources.PhaseError);
            m_magError = AddOneOfN(SoftpanelResources.MagError);
            m_PolarButton = AddOneOfN(SoftpanelResources.Polar);

            m_PolarButton.ButtonData = RLMarkerTrace.Polar;
            m_cdeButton.ButtonData = RLMarkerTrace.CdeVsLc;
            m_chipButton.ButtonData = RLMarkerTrace.ChipPower;
            m_symbolPower.ButtonData = RLMarkerTrace.SymbolPower;
            m_CDPButton.ButtonData = RLMarkerTrace.CdePower;
            m_evm.ButtonData = RLMarkerTrace.Evm;
            m_phaseError.ButtonData = RLMarkerTrace.PhaseError;
            m_magError.ButtonData = RLMarkerTrace.MagError;

            // Unlike the non-RL panel, the list order matches the order in which the keys were
            // added. This is still the single group that OnSelectedMarkerChanged reaches at index
            // 0.
            OneOfNInfoList oneN = new OneOfNInfoList(m_CDPButton, m_cdeButton, m_symbolPower, m_chipButton, m_evm, m_phaseError, m_magError, m_PolarButton);
            OneOfNInfoListCollection.Add(oneN);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.SetMultilineLabels(name);
            // Every key in this panel is set user-enabled when created, which the non-RL AddOneOfN
            // does not do.
            key.UserEnabled = true;
            key.Click = delegate { Previous(); };
            Add(key);
            return key;
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Same one-based to zero-based mapping as the non-RL panel: marker 1 binds
            // _markerTraceArray[0].
            OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }
    }

    /// <summary>
    /// Softkey panel for CDP 1.x EV-DO Marker Properties
    /// </summary>
    internal class Cdp1xevMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Cdp1xevMarkerPropertiesPanelInfo(IDataDictionary data, params object[] args)
            : base(data, args)
        {
            // The trace key shows text written by OnActiveContext rather than following an enum
            // parameter, so no parameter is attached after base construction.
            _markerTrace.SelectedEnumParameter = null;
            ActiveContext = delegate { OnActiveContext(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Unlike the other keys, this one opens the panel object held in _markerTracePanelInfo
        /// rather than a panel type plus arguments. It is left with no enum parameter so that it
        /// shows the readback.
        /// </summary>
        protected override void AddMarkerTraceKey()
        {
            _markerTrace = SoftKeyInfoFactory.CreateInstance(_markerTrace);
            _markerTrace.BranchContext = new SoftPanelActivationInfo(_markerTracePanelInfo);
            _markerTrace.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            _markerTrace.Name = SoftpanelResources.MarkerTrace;
            _markerTrace.HelpContext = _markerTraceKeyHelpID;
            _markerTrace.SelectedEnumParameter = null;
        }

        /// <summary>
        /// Reads the selected marker number and the trace enum array through the names in
        /// m_MarkerStrings. It takes the trace of that marker and writes a two-line readback on the
        /// trace key.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            IEnumParameterArray enumP = _dataDictionary.SafeGet(m_MarkerStrings["MarkerTraceEnum"]) as IEnumParameterArray;

            // The marker number is one-based, so selected marker 2 reads enumP[1], and the int
            // value is cast to MarkerTrace for comparison.
            MarkerTrace tr = (MarkerTrace)enumP[selectedMarker.Value - 1].Value;
            if (tr == MarkerTrace.CdePower)
                _markerTrace.SetMultilineReadback(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.Power);

            else if (tr == MarkerTrace.SlotPower)
                _markerTrace.SetMultilineReadback(SoftpanelResources.SlotPower + "\r\n");

            else if (tr == MarkerTrace.CdeVsLc)
                _markerTrace.SetMultilineReadback(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.ErrorLc);

            else if (tr == MarkerTrace.ChipPower)
                _markerTrace.SetMultilineReadback(SoftpanelResources.ChipPower + "\r\n");
            
            else if (tr == MarkerTrace.Polar)
                _markerTrace.SetMultilineReadback(SoftpanelResources.Polar + "\r\n");
        }

        /// <summary>
        /// Runs when the selected marker changes. It re-points the relative-to key at the new
        /// marker's reference entry, keeps the trace key free of an enum parameter and refreshes
        /// the readback.
        /// </summary>
        protected override void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (selectedMarker != null)
            {
                // Converts the one-based marker number to an array index, for example marker 4
                // becomes index 3.
                int marker = selectedMarker.Value - 1;
                IIntParameterArray referenceTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
                if (referenceTo != null)
                {
                    // Only done when the reference array is found; otherwise the relative-to key
                    // keeps its previous parameter.
                    _relativeTo.SelectedDataParameter = referenceTo[marker];
                }

                if (_markerTrace != null)
                {
                    // Kept null here as well so the trace key goes on showing the text readback
                    // instead of an enum value.
                    _markerTrace.SelectedEnumParameter = null;
                }
                // The readback is recomputed with the same routine that runs when the panel
                // becomes active, so both paths show the same text.
                OnActiveContext(sender, e);
            }
        }
    }

    /// <summary>
    /// Softkey panel for RL CDP 1.x EV-DO Marker Properties
    /// </summary>
    internal class RLCdp1xevMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RLCdp1xevMarkerPropertiesPanelInfo(IDataDictionary data, params object[] args)
            : base(data, args)
        {
            // As in the non-RL panel, the trace key carries only the text readback, so its enum
            // parameter is cleared after base construction.
            _markerTrace.SelectedEnumParameter = null;
            ActiveContext = delegate { OnActiveContext(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Same key setup as the non-RL panel; the RL difference lies only in how OnActiveContext
        /// decodes the trace value.
        /// </summary>
        protected override void AddMarkerTraceKey()
        {
            _markerTrace = SoftKeyInfoFactory.CreateInstance(_markerTrace);
            _markerTrace.BranchContext = new SoftPanelActivationInfo(_markerTracePanelInfo);
            _markerTrace.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            _markerTrace.Name = SoftpanelResources.MarkerTrace;
            _markerTrace.HelpContext = _markerTraceKeyHelpID;
            _markerTrace.SelectedEnumParameter = null;
        }

        void OnActiveContext(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            IEnumParameterArray enumP = _dataDictionary.SafeGet(m_MarkerStrings["MarkerTraceEnum"]) as IEnumParameterArray;

            // The selected marker number is one-based, so marker 1 reads enumP[0]. The value is
            // cast to RLMarkerTrace, and its eight cases below match the eight keys of
            // RLMarkerTracePanelInfo.
            RLMarkerTrace tr = (RLMarkerTrace)enumP[selectedMarker.Value - 1].Value;

            if (tr == RLMarkerTrace.CdePower)
                _markerTrace.SetMultilineReadback(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.Power);

            else if (tr == RLMarkerTrace.SymbolPower)
                _markerTrace.SetMultilineReadback(SoftpanelResources.SymbolPower + "\r\n");

            else if (tr == RLMarkerTrace.CdeVsLc)
                _markerTrace.SetMultilineReadback(SoftpanelResources.CodeDomain + "\r\n" + SoftpanelResources.ErrorLc);

            else if (tr == RLMarkerTrace.ChipPower)
                _markerTrace.SetMultilineReadback(SoftpanelResources.ChipPower + "\r\n");

            else if (tr == RLMarkerTrace.Polar)
                _markerTrace.SetMultilineReadback(SoftpanelResources.Polar + "\r\n");

            else if (tr == RLMarkerTrace.PhaseError)
                _markerTrace.SetMultilineReadback(SoftpanelResources.PhaseError + "\r\n");

            else if (tr == RLMarkerTrace.MagError)
                _markerTrace.SetMultilineReadback(SoftpanelResources.MagError + "\r\n");

            else if (tr == RLMarkerTrace.Evm)
                _markerTrace.SetMultilineReadback(SoftpanelResources.EVM + "\r\n");
        }

        /// <summary>
        /// Same steps as the non-RL handler. It updates the relative-to key, keeps the trace key
        /// without an enum parameter and recomputes the RL readback.
        /// </summary>
        protected override void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (selectedMarker != null)
            {
                int marker = selectedMarker.Value - 1;
                IIntParameterArray referenceTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
                if (referenceTo != null)
                {
                    // For example, selected marker 2 attaches referenceTo[1] to the relative-to
                    // key.
                    _relativeTo.SelectedDataParameter = referenceTo[marker];
                }

                if (_markerTrace != null)
                {
                    _markerTrace.SelectedEnumParameter = null;
                }
                OnActiveContext(sender, e);
            }
        }
    }

    /// <summary>
    /// Panel with a single immediate-action key whose click handler and help contexts are supplied
    /// by whoever opens it.
    /// </summary>
    internal class MarkerToPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_keyMarkerDespread;
        private EventHandler _callback;
        private int _buttonHelpContext;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MarkerToPanelInfo(IDataDictionary data, params object[] args)
            : base(data, args)
        {
            // The args are positional: [0] is the key's click handler, [1] the panel help context
            // and [2] the key help context. Trailing ones may be left out and then keep their
            // defaults. A value of the wrong type makes its cast throw InvalidCastException.
            if (args.Length > 0)
            {
                _callback = (EventHandler)args[0];
            }
            if (args.Length > 1)
            {
                HelpContext = (int)args[1];
            }
            if (args.Length > 2)
            {
                _buttonHelpContext = (int)args[2];
            }
            // AddKeys must run after the args are read, because it uses _callback and
            // _buttonHelpContext.
            AddKeys();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerToTitle;
            Name = SoftpanelResources.MarkerToTitle;

            m_keyMarkerDespread = SoftKeyInfoFactory.CreateInstance(m_keyMarkerDespread);
            m_keyMarkerDespread.Name = SoftpanelResources.MarkerDespread;
            m_keyMarkerDespread.SetMultilineLabels(SoftpanelResources.MarkerDespread);

            // Without a handler in args[0], the key is added with no Click set.
            if (_callback != null)
            {
                m_keyMarkerDespread.Click = _callback;
            }

            // Zero stands for no key help context given, so the key keeps its default help
            // context.
            if (_buttonHelpContext != 0)
            {
                m_keyMarkerDespread.HelpContext = _buttonHelpContext;
            }

            Add(m_keyMarkerDespread);
        }
    }
} // namespace Agilent.SA.Measurements.Cdp1xEvdo
