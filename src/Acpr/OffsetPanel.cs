/*
 * Builds two soft-key panels for an adjacent-channel power measurement: an offset picker and a
 * filter panel for the selected offset. The offset picker groups six keys into one list and, when
 * it exists, binds that list to the enum parameter whose key name the caller supplies. The filter
 * panel's base class creates a filter-type key and a filter-bandwidth key. It subscribes to the
 * radio device, selected offset, per-offset mode and filter-type arrays and the measurement
 * method. On each change it points both keys at the array elements for the selected offset and
 * then recomputes which controls are enabled.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Panel with one key per offset (A to F), grouped so that picking a key selects an offset.
    /// </summary>
    class OffsetPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One key per offset, filled by InitializePanel and then put into a single OneOfNInfoList
        /// by the constructor, in A to F order.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _a;
        IOneOfNSelectionSoftKeyInfo _b;
        IOneOfNSelectionSoftKeyInfo _c;
        IOneOfNSelectionSoftKeyInfo _d;
        IOneOfNSelectionSoftKeyInfo _e;
        IOneOfNSelectionSoftKeyInfo _f;
        /// <summary>
        /// Help id copied onto every key and onto the panel itself.
        /// </summary>
        int _helpContext;

        /// <summary>
        /// The base receives the dictionary, help id and key name as its argument array;
        /// selectedOffsetKeyName names the enum parameter the six keys are bound to.
        /// </summary>
        public OffsetPanelInfo(IDataDictionary dic, int help, string selectedOffsetKeyName)
            : base(dic, new Object[] { dic, help, selectedOffsetKeyName })
        {
            // Must be stored before InitializePanel runs, because every key reads it there.
            _helpContext = help;        

            // Must come before the list is built, since the list is made from the six fields this
            // call fills in.
            InitializePanel();
            OneOfNInfoList oneOfNCollection = new OneOfNInfoList(_a, _b, _c, _d, _e, _f);
            // If the name is missing from the dictionary or the entry is not an IEnumParameter,
            // offset is null and the list is added without a bound parameter.
            IEnumParameter offset = _dataDictionary.SafeGet(selectedOffsetKeyName) as IEnumParameter;
            if (offset != null)
            {
                oneOfNCollection.BindParameter = offset;
            }
            // The list is registered in either case, so the six keys stay grouped even when
            // unbound.
            OneOfNInfoListCollection.Add(oneOfNCollection);
            
           
        }

        private void InitializePanel()
        {
            _a = SoftKeyInfoFactory.CreateInstance(_a);
            _a.BranchContext = ReturnToPrevious;
            // ButtonData is the value that identifies this key inside the grouped list. Each key
            // gets a different Offset member.
            _a.ButtonData =Offset.OffsetA;
            _a.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoIndicator;
            _a.SetMultilineLabels(ResourceCatalog.SoftpanelResources.OffsetA);
            _a.Enabled = true;
            // Keys are left NotBound individually. The only parameter binding in this class is the
            // BindParameter set on the list in the constructor.
            _a.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _a.Name = "_a";
            _a.HelpContext = _helpContext;
            
            _b = SoftKeyInfoFactory.CreateInstance(_b);
            _b.BranchContext = ReturnToPrevious;
            _b.ButtonData = Offset.OffsetB;
            _b.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoIndicator;
            _b.SetMultilineLabels(ResourceCatalog.SoftpanelResources.OffsetB);
            _b.Enabled = true;
            _b.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _b.Name = "_b";
            _b.HelpContext = _helpContext;

            
            _c = SoftKeyInfoFactory.CreateInstance(_c);
            _c.BranchContext = ReturnToPrevious;
            _c.ButtonData = Offset.OffsetC;
            _c.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoIndicator;
            _c.SetMultilineLabels(ResourceCatalog.SoftpanelResources.OffsetC);
            _c.Enabled = true;
            _c.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _c.Name = "_c";
            _c.HelpContext = _helpContext;


            _d = SoftKeyInfoFactory.CreateInstance(_d);
            _d.BranchContext = ReturnToPrevious;
            _d.ButtonData = Offset.OffsetD;
            _d.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoIndicator;
            _d.SetMultilineLabels(ResourceCatalog.SoftpanelResources.OffsetD);
            _d.Enabled = true;
            _d.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _d.Name = "_d";
            _d.HelpContext = _helpContext;


            _e = SoftKeyInfoFactory.CreateInstance(_e);
            _e.BranchContext = ReturnToPrevious;
            _e.ButtonData = Offset.OffsetE;
            _e.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoIndicator;
            _e.SetMultilineLabels(ResourceCatalog.SoftpanelResources.OffsetE);
            _e.Enabled = true;
            _e.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _e.Name = "_e";
            _e.HelpContext = _helpContext;


            _f = SoftKeyInfoFactory.CreateInstance(_f);
            _f.BranchContext = ReturnToPrevious;
            _f.ButtonData = Offset.OffsetF;
            _f.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoIndicator;
            _f.SetMultilineLabels(ResourceCatalog.SoftpanelResources.OffsetF);
            _f.Enabled = true;
            _f.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _f.Name = "_f";
            _f.HelpContext = _helpContext;


            Add(_a);
            Add(_b);
            Add(_c);
            Add(_d);
            Add(_e);
            Add(_f);

            // Panel-level name, title and help. These are set after the keys have been added.
            Name = "OffsetPanel";
            Title = ResourceCatalog.SoftpanelResources.SelectOffsetTitle;
            HelpContext = _helpContext;

        }
    }

    /// <summary>
    /// Concrete filter panel for the ACP measurement. It supplies the dictionary key names and help
    /// ids that the base class needs.
    /// </summary>
    class OffsetRBWControlPanelInfo : OffsetRBWControlPanelInfoBase
    {
        public OffsetRBWControlPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {   
            // These names are set after the base constructor returns, which only stores the
            // measurement. They must be in place before InitializePanelInfo runs, because
            // AddEventInfos and UpdateContext look parameters up by them.
            OffsetFilterBwArrayMs = "AcpOffsetFilterBandwidthArrayMS";
            OffsetFilterTypeArrayMs = "AcpOffsetFilterTypeArrayMS";
            OffsetFilterBwArrayBs = "AcpOffsetFilterBandwidthArrayBS";
            OffsetFilterTypeArrayBs = "AcpOffsetFilterTypeArrayBS";
            OffsetResBwModeArrayMs = "AcpOffsetResolutionBandwidthModeArrayMS";
            OffsetResBwModeArrayBs = "AcpOffsetResolutionBandwidthModeArrayBS";
            SelectedOffset = "AcpSelectedOffset";
        }
        
        /// <summary>
        /// Called from InitializePanelInfo right after both keys are created and before their menus
        /// are built, so the menus pick up these help ids.
        /// </summary>
        protected override void AddHelpMapIDs()
        {
            _filterType.HelpContext = 7033;
            _filterBw.HelpContext = 7034;
            HelpContext = 7089;
        }
    }
    /// <summary>
    /// Shared filter-panel logic. Subclasses choose the dictionary key names and fill in
    /// AddHelpMapIDs.
    /// </summary>
    abstract class OffsetRBWControlPanelInfoBase:SoftPanelInfo
    {
        /// <summary>
        /// Created in InitializePanelInfo, not in the constructor. They are null until then.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _filterType;
        protected IOneOfNBranchSoftKeyInfo _filterBw;
        /// <summary>
        /// Taken from the first constructor argument. It stays null when that argument is missing
        /// or is not an AcprMeasurement.
        /// </summary>
        AcprMeasurement _acpMeas;

        /// <summary>
        /// Must set the HelpContext of _filterType and _filterBw. InitializePanelInfo copies those
        /// values into the menus and menu entries.
        /// </summary>
        protected abstract void AddHelpMapIDs();

        public OffsetRBWControlPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            ExtractArgs(args);
        }


        /// <summary>
        /// Dictionary key of the enum parameter that selects the offset. Its value is used as the
        /// index into every per-offset array.
        /// </summary>
        public string SelectedOffset
        {
            get;
            protected set;
        }

        /// <summary>
        /// The Bs/Ms key-name pairs below name the same kind of per-offset array in two variants.
        /// UpdateContext picks one variant from the measurement mode and the radio device.
        /// </summary>
        public string OffsetResBwModeArrayBs
        {
            get;
            protected set;
        }

        public string OffsetResBwModeArrayMs
        {
            get;
            protected set;
        }

        public string OffsetFilterTypeArrayBs
        {
            get;
            protected set;
        }

        public string OffsetFilterBwArrayBs
        {
            get;
            protected set;
        }

        public string OffsetFilterTypeArrayMs
        {
            get;
            protected set;
        }

        public string OffsetFilterBwArrayMs
        {
            get;
            protected set;
        }

        private void ExtractArgs(object[] args)
        {
            // A null or empty argument array leaves _acpMeas unset.
            if (args != null && args.Length > 0)
            {
                AcprMeasurement measurement = args[0] as AcprMeasurement;
                _acpMeas = measurement;
            }
        }

        /// <summary>
        /// Builds both keys and their pop-up menus, adds them to the panel, then subscribes to
        /// parameter changes.
        /// </summary>
        public override void InitializePanelInfo()
        {                      
            _filterType = SoftKeyInfoFactory.CreateInstance(_filterType);
            _filterBw = SoftKeyInfoFactory.CreateInstance(_filterBw);          
            // Must run before the menus below are created, because each menu and entry copies the
            // keys' HelpContext at construction time.
            AddHelpMapIDs();

            _filterType.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OneOfNKeys;
            _filterType.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FilterType);
            _filterType.Enabled = true;
            _filterType.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _filterType.Name = "_filterType";

           Agilent.SA.Application.OneOfNMenuInfo filterType = new OneOfNMenuInfo()
                 {
                     HelpContext = this._filterType.HelpContext,
                     Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FilterTypeTitle

                 };
             // Gaussian carries the NormalBraces secondary label and Flattop carries none. The
             // menu offers only these two filter types.
             filterType.Add(FilterType.Gaussian, ResourceCatalog.SoftpanelResources.Gaussian,
                 ResourceCatalog.SoftpanelResources.NormalBraces,helpContext: _filterType.HelpContext);
           
                 
             filterType.Add(FilterType.Flattop, ResourceCatalog.SoftpanelResources.Flattop
                 , null,helpContext:_filterType.HelpContext);
         
             this._filterType.OneOfNMenuInfo = filterType;
            // With AutoExpandOneOfNMenu set, the key shows its menu entries as keys.
            this._filterType.AutoExpandOneOfNMenu = true;

            _filterBw.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OneOfNKeys;
            _filterBw.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FilterBandwidth);
            _filterBw.Enabled = true;
            _filterBw.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotBound;
            _filterBw.Name = "_filterBw";
            _filterBw.UserEnabled = true;


            Agilent.SA.Application.OneOfNMenuInfo filterBw = new OneOfNMenuInfo()
            {
                HelpContext =this._filterBw.HelpContext,
                Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FilterBandwidthTitle
            };
            // The bandwidth menu offers two choices, ThreeDB (with the NormalBraces label) and
            // SixDB.
            filterBw.Add(FilterBW.ThreeDB, ResourceCatalog.SoftpanelResources.ThreeDB,
            ResourceCatalog.SoftpanelResources.NormalBraces,helpContext:_filterBw.HelpContext);
            filterBw.Add(FilterBW.SixDB, ResourceCatalog.SoftpanelResources.SixDB, helpContext: _filterBw.HelpContext);
            this._filterBw.OneOfNMenuInfo = filterBw;
            this._filterBw.AutoExpandOneOfNMenu = true;

            Add(_filterType);
            Add(_filterBw);

            this.Name = "OffsetRBWControlPanel";
            this.Title = ResourceCatalog.SoftpanelResources.RbwControlTitle;

            // Subscriptions use the key-name properties, so the subclass must have set them before
            // this call.
            AddEventInfos();
           
            // The active context uses the same handler as the parameter events, so activating the
            // panel also re-targets the keys and refreshes their state.
            ActiveContext = OnParameterChanged;
            
        }

        /// <summary>
        /// Every subscription except the measurement method leads to UpdateContext. A method change
        /// only needs UpdateAppearance, since it does not alter which array elements are targeted.
        /// </summary>
        protected virtual void AddEventInfos()
        {
            // Subscribed because the radio device decides between the Bs and Ms arrays in several
            // measurement modes.
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device"),
                OnParameterChanged);
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameter>(SelectedOffset), OnParameterChanged);
            // Both Bs and Ms variants are watched, whichever one is currently shown.
            AddEventInfo(_dataDictionary.SafeGet<IBooleanParameterArray>(OffsetResBwModeArrayBs), OnParameterChanged);
            AddEventInfo(_dataDictionary.SafeGet<IBooleanParameterArray>(OffsetResBwModeArrayMs), OnParameterChanged);
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod"),
                OnMeasurementMethodChanged);
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameterArray>(OffsetFilterTypeArrayBs), OnParameterChanged);
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameterArray>(OffsetFilterTypeArrayMs), OnParameterChanged);
        }

     

        /// <summary>
        /// Subscribes the handler to each element of the array one by one, so a change to any
        /// offset's entry raises it.
        /// </summary>
        protected void AddEventInfo(IParameterArray parameterArray, EventHandler eventHandler)
        {
            foreach (IParameter param in parameterArray)
            {
                AddEventInfo(param, eventHandler);
            }
        }


        private void OnParameterChanged(Object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void OnMeasurementMethodChanged(Object sender, EventArgs e)
        {
            UpdateAppearance();
        }

        /// <summary>
        /// Chooses the Bs or Ms arrays and re-targets the keys, then calls UpdateAppearance. For
        /// example, in mode Nb with radio device MS, the Ms arrays are used. In Spectrum, Off, Fdd
        /// or any unlisted mode, the Bs arrays are used whatever the radio device is.
        /// </summary>
        private void UpdateContext()
        {
            MeasMode measMode = _acpMeas.MeasurementMode;
            switch (measMode)
            {
                case MeasMode.Spectrum:
                case MeasMode.Off:
                case MeasMode.Fdd:
                   // The fourth argument is ignored by UpdateContextOfOffSetsRelatedKeys. Only the
                   // first three choose arrays.
                   UpdateContextOfOffSetsRelatedKeys(OffsetFilterTypeArrayBs, 
                       OffsetFilterBwArrayBs,OffsetResBwModeArrayBs,OffsetFilterTypeArrayBs);
                    break;
                case MeasMode.Nb:
                case MeasMode.NbAutoTdd:
                case MeasMode.NbHalfTdd:
                case MeasMode.Wb:
                case MeasMode.WbAutoTdd:
                case MeasMode.WbHalfTdd:
                case MeasMode.Tdd:
                case MeasMode.Ifg:
                case MeasMode.Udc:
                case MeasMode.Udc5Mhz:
                    // In these modes the radio device chooses the arrays. Values other than BS and
                    // MS fall back to the Bs arrays.
                    IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
                    if (radioDevice != null)
                    {
                        switch (radioDevice.Value)
                        {
                            case RadioDevice.BS:
                                UpdateContextOfOffSetsRelatedKeys(OffsetFilterTypeArrayBs,
                                    OffsetFilterBwArrayBs, OffsetResBwModeArrayBs, OffsetFilterTypeArrayBs);
                                break;
                            case RadioDevice.MS:
                                UpdateContextOfOffSetsRelatedKeys(OffsetFilterTypeArrayMs,
                                    OffsetFilterBwArrayMs, OffsetResBwModeArrayMs, OffsetFilterTypeArrayMs);
                                break;
                            default:
                                UpdateContextOfOffSetsRelatedKeys(OffsetFilterTypeArrayBs,
                                    OffsetFilterBwArrayBs, OffsetResBwModeArrayBs, OffsetFilterTypeArrayBs);
                                break;
                        }
                    }
                    // If the radio device parameter cannot be found, the keys keep their previous
                    // targets and only UpdateAppearance runs.
                    break;
                default:
                    UpdateContextOfOffSetsRelatedKeys(OffsetFilterTypeArrayBs,
                        OffsetFilterBwArrayBs, OffsetResBwModeArrayBs, OffsetFilterTypeArrayBs);
                    break;
            }           
            UpdateAppearance();
        }

        /// <summary>
        /// Points both keys at the selected offset's element of the named arrays and enables the
        /// panel from that offset's mode flag.
        /// </summary>
        private void UpdateContextOfOffSetsRelatedKeys(string offsetFilterTypeArrayKeyName, 
            string offsetFilterBwArrayBsKeyName, string offsetResBwModeArrayKeyName, string offsetFilterTypeArray)
        {

            IEnumParameter selectedOffset = _dataDictionary.SafeGet(SelectedOffset) as IEnumParameter;
            // Without a selected-offset parameter there is no index, so nothing is re-targeted.
            if (selectedOffset == null) return;


            IEnumParameterArray filterType = _dataDictionary.SafeGet<IEnumParameterArray>(offsetFilterTypeArrayKeyName);
            // The offset's enum value is used directly as the array index. For example, a value of
            // 2 selects element 2 of the filter-type, bandwidth and mode arrays.
            _filterType.SelectedDataParameter = filterType[(int)selectedOffset.Value];
            // The menu's state object tracks the same element, so the menu shows that offset's
            // current choice.
            _filterType.OneOfNMenuInfo.StateObject = _filterType.SelectedDataParameter as IParameter;
            
            IEnumParameterArray filterBw = _dataDictionary.SafeGet<IEnumParameterArray>(offsetFilterBwArrayBsKeyName);
            _filterBw.SelectedDataParameter = filterBw[(int)selectedOffset.Value];
            _filterBw.OneOfNMenuInfo.StateObject = _filterBw.SelectedDataParameter as IParameter;
                        
            IBooleanParameterArray resBwMode = _dataDictionary.
                SafeGet<IBooleanParameterArray>(offsetResBwModeArrayKeyName);
            // A true flag for the selected offset disables the panel and false enables it.
            // UpdateAppearance runs next, and when it finds the method parameter it overwrites
            // this Enabled value.
            Enabled = !resBwMode[(int)selectedOffset.Value].Value;


        }

        /// <summary>
        /// Sets panel and bandwidth-key enablement from the measurement method and the filter type.
        /// When the method parameter is missing, nothing changes.
        /// </summary>
        private void UpdateAppearance()
        {
            IEnumParameter measurementMode = _dataDictionary.SafeGet("AcpMeasurementMethod")
                as IEnumParameter;

            if (measurementMode != null)
            {
                switch ((Agilent.SA.MAC.AclrEnum.MeasurementMethod)measurementMode.Value)
                {
                    case Agilent.SA.MAC.AclrEnum.MeasurementMethod.Off:
                    case Agilent.SA.MAC.AclrEnum.MeasurementMethod.PsdRatio:
                        Enabled = true;
                              
                        // Before the first UpdateContext no element is selected, so the bandwidth
                        // key keeps its current state.
                        if (_filterType.SelectedDataParameter == null) break;
                        FilterType filterType = (FilterType)_filterType.SelectedDataParameter.Value;                     
                        // Flattop disables the bandwidth key. Gaussian and any other value enable
                        // it.
                        switch (filterType)
                        {
                            case FilterType.Gaussian:
                                _filterBw.Enabled = true;
                                break;
                            case FilterType.Flattop:
                                _filterBw.Enabled = false;
                                break;
                            default:
                                _filterBw.Enabled = true;
                                break;
                        }
                        
                        break;
                    // These three methods disable the whole panel, and the bandwidth key's own
                    // state is left as it was.
                    case Agilent.SA.MAC.AclrEnum.MeasurementMethod.AcpRatio:
                    case Agilent.SA.MAC.AclrEnum.MeasurementMethod.Aclr:
                    case Agilent.SA.MAC.AclrEnum.MeasurementMethod.RelativeAclr:
                        Enabled = false;
                        break;
                    default:
                        Enabled = true;
                        break;
                }
                
            }
        }
    }
}
