/*
 * Builds the soft-key panel definitions for the noise figure measurement by subclassing the shared
 * marker, peak search, table editor and panel types. The marker panel links to its subpanels
 * through SoftPanelActivationInfo branch contexts, each carrying an object[] of help-ID arrays and
 * marker strings. Those links make Select Marker, Properties and Relative To open the NF variants,
 * which offer markers 1 to 4 only. The peak criteria and noise source state panels bind one-of-N
 * keys to an enum parameter taken from the data dictionary. The peak search panel copies the
 * criteria value onto its key text while its events are connected, and the table editors only
 * reassign help IDs.
 */
using System;
using System.Linq;

using Agilent.SA.GpsaEngine;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.AppInterface;
using Agilent.SA.Application;
using Agilent.SA.Application.ApplicationData;
using Agilent.SA.Application.ApplicationData.DataTypes;
using Agilent.SA.Application.ApplicationData.DataTypes.Sweep;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.UserInterface;
using Agilent.SA.DataLib;
using Agilent.SA.Dia;
using Agilent.SA.Dsp.Enum;
using Agilent.SA.Hardware;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics.Service;
using Agilent.SA.Physics.Service.Config;
using Agilent.SA.Physics.Service.Config.DataTypes;
using Agilent.SA.Platform;
using Agilent.SA.TaskExec;
using Agilent.SA.TMF;
using Agilent.SA.TMF.Internal;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.Measurement;
using Agilent.SA.Vsa.LTE.UI.Measurement.Layout;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor.Factory;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor.Tabular;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor.Tabular.Objects;
using Keysight.SA.Data;
using Agilent.SA.Data.Internal;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Marker panel whose branches open the NF select-marker and properties panels and whose second
    /// page adds a Marker Table on/off key.
    /// </summary>
    public class NFMarkerPanelInfo : MarkerPanelInfo
    {
        /// <summary>
        /// Rotary key bound to the MarkerTable boolean parameter; created and added by
        /// AddMarkerTableKey during InitializePanel.
        /// </summary>
        private IRotarySoftKeyInfo m_MarkerTable;

        public NFMarkerPanelInfo(IDataDictionary dictionary, object[] args) : base(dictionary, args) { }

        /// <summary>
        /// Replaces the base Select Marker key so that its branch opens NFSelectMarkerPanelInfo
        /// with args { select-marker help IDs, marker strings }, the same shape
        /// NFMarkerPropertiesPanelInfo builds for that panel.
        /// </summary>
        protected override void CreateSelectMarker()
        {
            object[] args = new object[] { _selectMarkerPanelHelpIDs, m_MarkerStrings };
            // The current field value is handed to the factory, and the returned instance is the
            // one configured below and added by InitializePanel.
            _selectMarker = SoftKeyInfoFactory.CreateInstance(_selectMarker);
            _selectMarker.BranchContext = new SoftPanelActivationInfo(typeof(NFSelectMarkerPanelInfo), args);
            _selectMarker.ButtonStyle = OneOfNBranchStyle.OneOfNBranch;
            _selectMarker.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SelectMarker);
            _selectMarker.Name = "_selectMarker";
            _selectMarker.HelpContext = _selectMarkerPanelHelpIDs[0];
        }

        /// <summary>
        /// The base call runs first so that _properties exists; only its BranchContext is then
        /// replaced. The order of args matters: NFMarkerPropertiesPanelInfo casts index 1 to the
        /// select-marker help IDs and index 2 to the relative-to help IDs, so moving either entry
        /// makes that cast throw.
        /// </summary>
        protected override void CreateProperties()
        {
            base.CreateProperties();
            object[] args = new object[] { _propertiesPanelHelpIDs,
                                           _selectMarkerPanelHelpIDs,
                                           _relativeToPanelHelpIDs,
                                           _selectTracePanelInfo,
                                           _markerTraceKeyHelpID, 
                                           m_MarkerStrings };
            _properties.BranchContext = new SoftPanelActivationInfo(typeof(NFMarkerPropertiesPanelInfo), args);
        }

        /// <summary>
        /// Lays out two pages of six slots each. Every optional key is gated on a help ID, where -1
        /// means the key is absent, and a blank key is added in its place so the slots after it
        /// keep their positions. Page one holds select marker, normal, delta, off, a blank and
        /// properties. Page two holds marker table, a blank, couple markers, two blanks and all
        /// off.
        /// </summary>
        protected override void InitializePanel()
        {
            // Slot 1 is gated on the select-marker panel's own help ID, not on the marker panel
            // array.
            if (_selectMarkerPanelHelpIDs[0] != -1)
            {
                CreateSelectMarker();
                Add(_selectMarker);
            }
            else
                AddBlankKey();
            if (_markerPanelHelpIDs[1] != -1)
            {
                CreateNormal();
                Add(_normal);
            }
            else
                AddBlankKey();
            if (_markerPanelHelpIDs[2] != -1)
            {
                CreateDelta();
                Add(_delta);
            }
            else
                AddBlankKey();
            if (_markerPanelHelpIDs[3] != -1)
            {
                CreateOff();
                Add(_off);
            }
            else
                AddBlankKey();
            // This blank is unconditional and keeps Properties in the sixth slot of page one.
            AddBlankKey();
            if (_propertiesPanelHelpIDs[0] != -1)
            {
                CreateProperties();
                Add(_properties);
            }
            else
                AddBlankKey();
            AddPageBreak();
            // Added with no help-ID gate, so the marker table key appears on every build of this
            // panel.
            AddMarkerTableKey();
            AddBlankKey();
            if (_isCoupleMarkersSupported == true)
            {
                CreateCoupleMarkers();
                Add(_coupleMarkers);
            }
            else
                AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            if (_markerPanelHelpIDs[5] != -1)
            {
                CreateAllOff();
                Add(_allOff);
            }
            else
                AddBlankKey();

            // Index 0 of _markerPanelHelpIDs is the panel's own help context; indices 1, 2, 3 and
            // 5 gate keys above.
            Name = "MarkerPanel";
            Title = ResourceCatalog.SoftpanelResources.MarkerTitle;
            HelpContext = _markerPanelHelpIDs[0];
        }
        
        /// <summary>
        /// Builds an On/Off rotary key bound to the MarkerTable boolean parameter and appends it to
        /// the panel directly.
        /// </summary>
        private void AddMarkerTableKey()
        {
            m_MarkerTable = SoftKeyInfoFactory.CreateInstance(m_MarkerTable);
            m_MarkerTable.ButtonStyle = RotaryStyle.NoRollback;
            m_MarkerTable.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MarkerTable);
            m_MarkerTable.Name = "m_MarkerTable";
            m_MarkerTable.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            m_MarkerTable.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
            m_MarkerTable.UserEnabled = true;
            m_MarkerTable.Visible = true;
            m_MarkerTable.Enabled = true;
            m_MarkerTable.HelpContext = 27592;
            m_MarkerTable.Position = 0;
            Add(m_MarkerTable);
        }
    }

    /// <summary>
    /// Properties panel that re-points its Selected Marker and Relative To branches to the NF
    /// four-marker panels.
    /// </summary>
    internal class NFMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        public NFMarkerPropertiesPanelInfo(IDataDictionary dictionary, object[] args) : base(dictionary, args) { }

        /// <summary>
        /// _selectedMarker and _relativeTo are dereferenced here, so they must already exist before
        /// this override runs; their branch contexts are replaced before base.InitializePanel is
        /// called.
        /// </summary>
        protected override void InitializePanel()
        {
            // ConstructorArgs is the array built in NFMarkerPanelInfo.CreateProperties; indices 1
            // and 2 must hold int[] or these casts throw.
            int[] selectMarker = (int[])((object[])base.ConstructorArgs)[1];
            int[] relativeTo = (int[])((object[])base.ConstructorArgs)[2];
            _selectedMarker.BranchContext = new SoftPanelActivationInfo(typeof(NFSelectMarkerPanelInfo), new object[] { selectMarker, m_MarkerStrings });
            _relativeTo.BranchContext = new SoftPanelActivationInfo(typeof(NFRelativeToPanelInfo), new object[] { relativeTo, m_MarkerStrings });
            base.InitializePanel();
        }
    }

    /// <summary>
    /// Submenu of three immediate-action keys (Min, Max, Pk-Pk) bound to the PeakSearchType enum
    /// parameter; picking one returns to the previous panel.
    /// </summary>
    public class NFPeakCriteriaPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_MinButton;
        private IOneOfNSelectionSoftKeyInfo m_MaxButton;
        private IOneOfNSelectionSoftKeyInfo m_PkToPkButton;
        private IEnumParameter m_PeakCriteriaType;

        /// <summary>
        /// The parameter is fetched before AddKeys because AddKeys binds the one-of-N list to it.
        /// </summary>
        public NFPeakCriteriaPanelInfo(IDataDictionary dic) : base(dic)
        {
            m_PeakCriteriaType = dic.SafeGet<IEnumParameter>(NameStrings.PeakSearchType);
            AddKeys();
            AddEventInfo(m_PeakCriteriaType, new EventHandler(OnSelectedCriteriaChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// Re-assigns the criteria parameter to the list at index 0, which is the single list that
        /// AddKeys adds to this panel.
        /// </summary>
        private void OnSelectedCriteriaChanged(object sender, System.EventArgs args)
        {
            OneOfNInfoListCollection[0].BindParameter = m_PeakCriteriaType;
        }

        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.PeakCriteriaTitle;
            Name = "_PeakSearchCriteria";
            HelpContext = 27591;

            // Each ButtonData is the PeakSearchType value the bound list writes when that key is
            // chosen; all three share help ID 27591.
            m_MinButton = AddOneOfN("m_MinButton", ResourceCatalog.SoftpanelResources.Min, 27591, Agilent.SA.Types.PeakSearchType.Negative);
            m_MaxButton = AddOneOfN("m_MaxButton", ResourceCatalog.SoftpanelResources.Max, 27591, Agilent.SA.Types.PeakSearchType.Positive);
            m_PkToPkButton = AddOneOfN("m_PkToPkButton", ResourceCatalog.SoftpanelResources.PkToPk, 27591, Agilent.SA.Types.PeakSearchType.PkToPk);

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_MinButton, m_MaxButton, m_PkToPkButton });
            list.BindParameter = m_PeakCriteriaType;
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Creates an immediate-action key with the given label and button data, adds it to the
        /// panel and returns it so the caller can group it into a one-of-N list.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, int helpID, object btnData)
        {
            IOneOfNSelectionSoftKeyInfo oneOfN = null;
            oneOfN = SoftKeyInfoFactory.CreateInstance(oneOfN);
            oneOfN.Name = name;
            oneOfN.ButtonData = btnData;
            oneOfN.DataText = label;
            oneOfN.SetMultilineLabels(label);
            oneOfN.HelpContext = helpID;
            oneOfN.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            oneOfN.KeyState = SoftKeyStates.NoOptions;
            oneOfN.UserEnabled = false;
            oneOfN.Visible = true;

            // Choosing any criterion leaves this submenu at once by going back to the previous
            // panel.
            oneOfN.Click = (object sender, System.EventArgs e) =>
            {
                Previous();
            };

            Add(oneOfN);
            return oneOfN;
        }
    }

    /// <summary>
    /// Peak search panel that binds the continuous-peak-search key and shows the current peak
    /// criteria beside the criteria key.
    /// </summary>
    public class NFPeakSearchPanelInfo : PeakSearchPanelInfo
    {
        private IEnumParameter m_PeakCriteriaType;
        private IBooleanParameter m_continuousPkSearch;

        public NFPeakSearchPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // Debug checks on the argument shape: args[16] is an int, args[17] is a Type whose
            // full name contains "PanelInfo", and args has exactly 18 entries.
            int argIx = 16;
            AssertUtil.DebugAssert("PeakSearchPanelInfo", args[argIx] is int);
            AssertUtil.DebugAssert("PeakSearchPanelInfo", args[++argIx] is Type);
            AssertUtil.DebugAssert("PeakSearchPanelInfo", ((Type)args[argIx]).FullName.Contains("PanelInfo"));
            AssertUtil.DebugAssert("PeakSearchPanelInfo", args.Length == argIx + 1);

            m_PeakCriteriaType = dic.SafeGet<IEnumParameter>(NameStrings.PeakSearchType);
            m_continuousPkSearch = dic.SafeGet<IBooleanParameter>(NameStrings.ContinuousPkSearch);

            // _ContinuousPeakSearchButton is dereferenced here, so the base constructor must
            // already have created it.
            _ContinuousPeakSearchButton.SelectedBooleanParameter = m_continuousPkSearch;
        }

        /// <summary>
        /// Subscribes to criteria changes, then calls the handler once so the supplemental text is
        /// correct as soon as the panel is connected.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_PeakCriteriaType.AfterValueChanged += new EventHandler(OnPeakCriteriaChanged);
            OnPeakCriteriaChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Unsubscribing with a new delegate works because delegate equality compares target
            // and method, so this removes the handler added in ConnectEvents.
            m_PeakCriteriaType.AfterValueChanged -= new EventHandler(OnPeakCriteriaChanged);
        }

        /// <summary>
        /// Shows the enum's ToString form of the current criteria, for example the name of
        /// PeakSearchType.Positive, as the criteria key's supplemental text.
        /// </summary>
        private void OnPeakCriteriaChanged(object sender, System.EventArgs args)
        {
            _PeakCriteriaButton.SupplementalText = m_PeakCriteriaType.Value.ToString();
        }

        /// <summary>
        /// The flag is set before base.CreateKeys runs, so key creation sees it already true.
        /// </summary>
        protected override void CreateKeys(object[] args)
        {
            _DisplayPeakCriteriaForNoiseFigure = true;
            base.CreateKeys(args);
        }
    }

    /// <summary>
    /// Select-marker panel cut down to markers 1 to 4.
    /// </summary>
    internal class NFSelectMarkerPanelInfo : SelectMarkerPanelInfo
    {
        public NFSelectMarkerPanelInfo(IDataDictionary dictionary, object[] args) : base(dictionary, args)
        {
            // All twelve marker keys are removed and the panel cleared before re-adding four.
            // ButtonCollection is then rebuilt, so only Marker1 to Marker4 take part in the
            // one-of-N selection.
            Remove(this.Marker1); Remove(this.Marker2);
            Remove(this.Marker3); Remove(this.Marker4);
            Remove(this.Marker5); Remove(this.Marker6);
            Remove(this.Marker7); Remove(this.Marker8);
            Remove(this.Marker9); Remove(this.Marker10);
            Remove(this.Marker11); Remove(this.Marker12);
            Clear();
            Add(this.Marker1);
            Add(this.Marker2); Add(this.Marker3); Add(this.Marker4);
            this.ButtonCollection.Clear();
            this.ButtonCollection.Add(new IOneOfNSelectionInfo[] { Marker1, Marker2, Marker3, Marker4 });
        }
    }

    /// <summary>
    /// Relative-to panel cut down to markers 1 to 4, using the same remove, clear and re-add steps
    /// as NFSelectMarkerPanelInfo.
    /// </summary>
    internal class NFRelativeToPanelInfo : RelativeToPanelInfo
    {
        public NFRelativeToPanelInfo(IDataDictionary dictionary, object[] args) : base(dictionary, args)
        {
            // Markers 5 to 12 are left out of both the visible keys and the rebuilt
            // ButtonCollection.
            Remove(this.Marker1); Remove(this.Marker2);
            Remove(this.Marker3); Remove(this.Marker4);
            Remove(this.Marker5); Remove(this.Marker6);
            Remove(this.Marker7); Remove(this.Marker8);
            Remove(this.Marker9); Remove(this.Marker10);
            Remove(this.Marker11); Remove(this.Marker12);
            Clear();
            Add(this.Marker1);
            Add(this.Marker2); Add(this.Marker3); Add(this.Marker4);
            this.ButtonCollection.Clear();
            this.ButtonCollection.Add(new IOneOfNSelectionInfo[] { Marker1, Marker2, Marker3, Marker4 });
        }
    }

    //========================================================================
    // NFFreqTableEditorPanelInfo
    //========================================================================
    public class NFFreqTableEditorPanelInfo : TableEditorPanelInfo
    {
        /// <summary>
        /// Only the help context of the first soft key changes; all other behaviour comes from
        /// TableEditorPanelInfo.
        /// </summary>
        public NFFreqTableEditorPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_SoftkeyOne.HelpContext = 27511;
        }
    }

    //========================================================================
    // NFEnrTableEditorPanelInfo
    //========================================================================
    public class NFEnrTableEditorPanelInfo : TableEditorPanelInfo
    {
        /// <summary>
        /// Overrides the help contexts of the first two soft keys of the ENR table editor.
        /// </summary>
        public NFEnrTableEditorPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_SoftkeyOne.HelpContext = 27431;
            m_SoftkeyTwo.HelpContext = 27432;
        }
    }

    //========================================================================
    // NFLossTableEditorPanelInfo
    //========================================================================
    public class NFLossTableEditorPanelInfo : TableEditorPanelInfo
    {
        /// <summary>
        /// Overrides the help contexts of the first two soft keys of the loss table editor.
        /// </summary>
        public NFLossTableEditorPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_SoftkeyOne.HelpContext = 27486;
            m_SoftkeyTwo.HelpContext = 27487;
        }
    }

    //========================================================================
    // NFLimitTableEditorPanelInfo
    //========================================================================
    public class NFLimitTableEditorPanelInfo : TableEditorPanelInfo
    {
        /// <summary>
        /// Overrides the help contexts of the first two soft keys of the limit table editor.
        /// </summary>
        public NFLimitTableEditorPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_SoftkeyOne.HelpContext = 27597;
            m_SoftkeyTwo.HelpContext = 27598;
        }
    }

    //========================================================================
    // NSSetupPanelInfo
    //========================================================================
    internal class NSSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Rotary key bound to the NoiseSourcePreference enum, with elements Normal and Auto.
        /// </summary>
        private IRotarySoftKeyInfo m_NoiseSourcePreferenceKey;
        private IRotarySoftKeyInfo m_AutoLoadENRKey;
        private IBranchSoftKeyInfo m_NSStateKey;
        /// <summary>
        /// NoiseSourceState parameter; read once by InitNSStateKey for the state key's supplemental
        /// text.
        /// </summary>
        private IEnumParameter m_NSState;

        /// <summary>
        /// m_NSState is fetched first because InitNSStateKey reads its Value. Keys are added in the
        /// order auto-load, preference, state, but their Position values place them at 1, 0 and 2.
        /// </summary>
        public NSSetupPanelInfo(IDataDictionary dd) : base(dd)
        {
            m_NSState = dd.SafeGet<IEnumParameter>(NameStrings.NoiseSourceState);
            InitAutoLoadENRKey();
            InitNoiseSourcePreferenceKey();
            InitNSStateKey();
            Name = "NS Setup";
            Title = ResourceCatalog.SoftpanelResources.NSSetupTitle;
            HelpContext = 27450;
            // OnActivated is given to the panel as its ActiveContext handler.
            ActiveContext = new EventHandler(OnActivated);
        }

        private void InitAutoLoadENRKey()
        {
            m_AutoLoadENRKey = SoftKeyInfoFactory.CreateInstance(m_AutoLoadENRKey);
            m_AutoLoadENRKey.Name = "AutoLoadENRKey";
            m_AutoLoadENRKey.ButtonStyle = RotaryStyle.NoRollback;
            m_AutoLoadENRKey.Position = 1;
            m_AutoLoadENRKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AutoLoadENR);
            m_AutoLoadENRKey.HelpContext = 27452;
            IOnOffParameter autoLoad = _dataDictionary.SafeGet<IOnOffParameter>(NameStrings.AutoLoadENR);
            // If the parameter is not found, the key is still added, but with no elements and no
            // binding.
            if (autoLoad != null)
            {
                // Each element pairs a label with the OnOffValue written to the bound parameter.
                m_AutoLoadENRKey.AddElement(ResourceCatalog.SoftpanelResources.On, OnOffValue.On);
                m_AutoLoadENRKey.AddElement(ResourceCatalog.SoftpanelResources.Off, OnOffValue.Off);
                m_AutoLoadENRKey.SelectedEnumParameter = autoLoad;
                m_AutoLoadENRKey.Enabled = autoLoad.Enabled;
            }
            Add(m_AutoLoadENRKey);
        }

        private void InitNoiseSourcePreferenceKey()
        {
            m_NoiseSourcePreferenceKey = SoftKeyInfoFactory.CreateInstance(m_NoiseSourcePreferenceKey);
            m_NoiseSourcePreferenceKey.Name = "SNSPreferenceKey";
            m_NoiseSourcePreferenceKey.ButtonStyle = RotaryStyle.LimitsToMinMax;
            m_NoiseSourcePreferenceKey.Position = 0;
            m_NoiseSourcePreferenceKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NoiseSourcePreference);
            m_NoiseSourcePreferenceKey.HelpContext = 27451;
            IEnumParameter noisePeference = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
            if (noisePeference != null)
            {
                // Each element pairs a label with the NFNoiseSourceType value written to the bound
                // parameter.
                m_NoiseSourcePreferenceKey.AddElement(ResourceCatalog.SoftpanelResources.NSNormal, NoiseFigureEnums.NFNoiseSourceType.Normal);
                m_NoiseSourcePreferenceKey.AddElement(ResourceCatalog.SoftpanelResources.SNSAutoRotary, NoiseFigureEnums.NFNoiseSourceType.Auto);
                m_NoiseSourcePreferenceKey.SelectedEnumParameter = noisePeference;
                // The key's Enabled state is copied from the parameter once, at build time.
                m_NoiseSourcePreferenceKey.Enabled = noisePeference.Enabled;
            }
            Add(m_NoiseSourcePreferenceKey);
        }

        private void InitNSStateKey()
        {
            m_NSStateKey = SoftKeyInfoFactory.CreateInstance(m_NSStateKey);
            m_NSStateKey.Name = "SNSSetupKey";
            m_NSStateKey.ButtonStyle = BranchStyle.NoOptions;
            m_NSStateKey.Position = 2;
            m_NSStateKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NoiseSourceState);
            // The supplemental text is set once here from the state's ToString; nothing in this
            // class updates it later.
            m_NSStateKey.SupplementalText = m_NSState.Value.ToString();
            m_NSStateKey.HelpContext = 28009;
            // Branches to NSStatePanelInfo, which binds to the same NoiseSourceState parameter.
            m_NSStateKey.BranchContext = new SoftPanelActivationInfo(typeof(NSStatePanelInfo));
            Add(m_NSStateKey);
        }

        /// <summary>
        /// On activation, clears the selected object of the container's active function. The
        /// container and its active function are each null-checked, so nothing happens outside a
        /// SoftPanelContainer.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            if(container != null)
            {
                ActiveFunctionControl control = container.ActiveFunction;
                if (control != null)
                    control.SelectedObject = null;
            }
        }
    }

    //========================================================================
    // NSStatePanelInfo
    //========================================================================
    internal class NSStatePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The three state keys are created in InitKeys and then given their NoiseSourceState
        /// button data in the constructor.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_NormalKey;
        private IOneOfNSelectionSoftKeyInfo m_OnKey;
        private IOneOfNSelectionSoftKeyInfo m_OffKey;

        private OneOfNInfoList m_List;

        /// <summary>
        /// InitKeys must run first, because the ButtonData assignments below dereference the key
        /// instances it creates.
        /// </summary>
        public NSStatePanelInfo(IDataDictionary dic) : base(dic)
        {
            InitKeys();

            m_NormalKey.ButtonData = NoiseFigureEnums.NoiseSourceState.Normal;
            m_OnKey.ButtonData = NoiseFigureEnums.NoiseSourceState.On;
            m_OffKey.ButtonData = NoiseFigureEnums.NoiseSourceState.Off;
            // Groups the three keys into one list bound to the NoiseSourceState parameter, so
            // choosing a key writes its ButtonData value.
            m_List = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_NormalKey, m_OnKey, m_OffKey });
            m_List.BindParameter = dic.SafeGet<IEnumParameter>(NameStrings.NoiseSourceState);
            OneOfNInfoListCollection.Add(m_List);
            HelpContext = 28009;
        }

        private void InitKeys()
        {
            m_NormalKey = SoftKeyInfoFactory.CreateInstance(m_NormalKey);
            m_OnKey = SoftKeyInfoFactory.CreateInstance(m_OnKey);
            m_OffKey = SoftKeyInfoFactory.CreateInstance(m_OffKey);

            m_NormalKey.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            m_NormalKey.Enabled = true;
            m_NormalKey.HelpContext = 28010;
            // Normal uses SoftKeyStates.Default, while On and Off use NoOptions.
            m_NormalKey.KeyState = SoftKeyStates.Default;
            m_NormalKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NoiseSourceNormal);
            m_NormalKey.Name = "m_NormalKey";
            m_NormalKey.Position = 0;
            m_NormalKey.UserEnabled = false;
            m_NormalKey.Visible = true;
            // Each state key returns to the previous panel after it is chosen.
            m_NormalKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Add(m_NormalKey);

            m_OnKey.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            m_OnKey.Enabled = true;
            m_OnKey.HelpContext = 28011;
            m_OnKey.KeyState = SoftKeyStates.NoOptions;
            m_OnKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NoiseSourceOn);
            m_OnKey.Name = "m_OnKey";
            m_OnKey.Position = 1;
            m_OnKey.UserEnabled = false;
            m_OnKey.Visible = true;
            m_OnKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Add(m_OnKey);

            m_OffKey.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            m_OffKey.Enabled = true;
            m_OffKey.HelpContext = 28012;
            m_OffKey.KeyState = SoftKeyStates.NoOptions;
            m_OffKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NoiseSourceOff);
            m_OffKey.Name = "m_OffKey";
            m_OffKey.Position = 2;
            m_OffKey.UserEnabled = false;
            m_OffKey.Visible = true;
            m_OffKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Add(m_OffKey);

            Title = ResourceCatalog.SoftpanelResources.NSStateTitle;
        }
    }

}
