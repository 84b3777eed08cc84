/*
 * Ties a measurement view to named view presets and to a tree of soft-key panels for a WiMAX
 * demodulation measurement. WimaxMeasViewContainer listens to the PresetView parameter and lays
 * out a fixed list of result traces with Y scales through SetResults. Its key overrides open
 * MeasSetupPanel, TraceDetectorPanel or ViewDisplayPanel. MeasSetupPanel branches to
 * DemodSetupPanel, MeasTimePanel, SubcarrierSetupPanel and AdvancedSetupPanel;
 * SubcarrierSetupPanel branches on to SubcarrierSelectPanel and AdvancedSetupPanel to
 * PilotTrackPanel. Each panel builds its keys in InitializePanel by binding them to parameters
 * looked up in the shared data dictionary, and some subscribe in ConnectEvents to keep key labels
 * or enabled state in step with those parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Vsa;
using Agilent.SA.Graph.Module;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.BlockMemMgr;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display;
using Agilent.SA.Measurements.VSA.Graph;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Wimax
{
    /// <summary>
    /// The empty designer category keeps Visual Studio from opening this class in the component
    /// designer, although it still keeps a designer-style components container.
    /// </summary>
    [DesignerCategory("")]
    public class WimaxMeasViewContainer : VsaMeasViewContainer
    {
        /// <summary>
        /// Created by InitializeComponent in the constructor and released in Dispose when disposing
        /// is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Constructor, Dispose/UnInitialize, etc.
        /// <summary>
        /// Passes the measurement and parent view to the base, creates the components container,
        /// then subscribes to the PresetView parameter. The lookup uses as, so the dictionary must
        /// hold that entry as an IEnumParameter for the subscriptions to work.
        /// </summary>
        public WimaxMeasViewContainer(Agilent.SA.Application.IMeasurement theMeas,
                                      Agilent.SA.Application.Controls.IApplicationView parentView) : base(theMeas, parentView)
        {
            InitializeComponent();

            // to implement view presets
            IEnumParameter viewPreset = DataDictionary[NameStringDemodWMAN.PresetView] as IEnumParameter;
            // Both events go to the same handler, so touching the parameter as well as changing
            // its value reapplies the preset layout.
            viewPreset.DataTouched      += new EventHandler(OnViewPresetChanged);
            viewPreset.AfterValueChanged += new EventHandler(OnViewPresetChanged);
        }

        #endregion Constructor, Dispose/UnInitialize, etc.


        /// <summary>
        /// Opens the custom MeasSetupPanel with this container as its only argument;
        /// MeasSetupPanel's (data, args) constructor hands that array to its base.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(MeasSetupPanel), new object[] { this}));
        }
        /// <summary>
        /// Opens the trace/detector panel with no extra arguments, unlike the Meas Setup and View
        /// Display keys.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
        }
        /// <summary>
        /// Opens ViewDisplayPanel with this container as its argument, as ProcessMeasSetupKey does.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }));
        }

        /// <summary>
        /// Gives the same layout as choosing ViewPresets.Default on the PresetView parameter.
        /// </summary>
        protected override void PresetDefaultView()
        {
            PresetView(ViewPresets.Default);
        }
        /// <summary>
        /// Only the PresetView parameter is subscribed, so the sender is that parameter; its
        /// current Value is read after the event, cast to ViewPresets and applied, whichever of the
        /// two events raised it.
        /// </summary>
        private void OnViewPresetChanged(Object sender, EventArgs e)
        {
            IEnumParameter viewPreset = sender as IEnumParameter;

            ViewPresets viewType = (ViewPresets)viewPreset.Value;

            PresetView(viewType);
        }

        /// <summary>
        /// Maps a preset to a list of result names and a list of Y-coordinate types for SetResults;
        /// the names end in 1, as in "Spectrum1". A value matching none of Default, EVMSpec, CCDF
        /// or CPEVM reaches no SetResults call, so the current results stay as they are.
        /// </summary>
        private void PresetView(ViewPresets which)
        {
            if (which == ViewPresets.Default)
            {
                // Default layout: IQ measurement, spectrum, search time and symbol/error results,
                // with the first Y type Compressed and the rest Nominal.
                SetResults(new string[]{                  
                                           "IQ Meas1",
                                           "Spectrum1",
                                           "Search Time1",
                                           "Syms/Errs1"},
                                         new YCoordinateType[] {
                                                                   YCoordinateType.Compressed,     
                                                                   YCoordinateType.Nominal,     
                                                                   YCoordinateType.Nominal       
                                                               });
            }
            else if (which == ViewPresets.EVMSpec)
            {
                // EVMSpec layout: error vector spectrum with a linear-magnitude scale, plus the
                // symbol/error result.
                SetResults(new string[]{"Error Vector Spectrum1",
                                           "Syms/Errs1"},
                                         new YCoordinateType[] { YCoordinateType.LinearMagnitude });
            }
            else if (which == ViewPresets.CCDF)
            {
                // CCDF layout: three Nominal entries followed by Percent, which lines up with
                // CCDF1 in fourth place.
                SetResults(new string[]{"Spectrum1",
                                           "Time1",
                                           "Search Time1",
                                           "CCDF1"},
                                         new YCoordinateType[] { YCoordinateType.Nominal, YCoordinateType.Nominal, YCoordinateType.Nominal, YCoordinateType.Percent });

            }
            else if (which == ViewPresets.CPEVM)
            {
                // CPEVM layout: error vector spectrum and time on linear-magnitude scales with the
                // channel frequency response on Nominal, plus the common pilot error result.
                SetResults(new string[]{"Error Vector Spectrum1",
                                           "Ch Frequency Response1",
                                           "Error Vector Time1",
                                           "Common Pilot Error1"},
                                         new YCoordinateType[] { YCoordinateType.LinearMagnitude, YCoordinateType.Nominal, YCoordinateType.LinearMagnitude });
            }
        }
        #region Dispose
        /// <summary>
        /// Releases the components container only on explicit disposal, not from a finalizer, and
        /// always lets the base class release its own resources afterwards.
        /// </summary>
        protected override void  Dispose(bool disposing)
        {
            if( disposing )
            {
                // The container may be null if InitializeComponent did not run, so it is checked
                // before disposing.
                if(components != null)
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion Dispose

    }
#region Soft Panel Classes
    // class added to define and load a custom Meas Setup Panel
    internal class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
    {
        #region Private Variables
        /// <summary>
        /// Branch keys to the Demod Setup, Meas Time, Subcarrier and Advanced panels;
        /// InitializePanel sets each one's style, branch target and help context before adding it,
        /// and OnSubcarrierChanged later rewrites the Subcarriers key text.
        /// </summary>
        IBranchSoftKeyInfo _demod;
        IBranchSoftKeyInfo _measTime;
        IBranchSoftKeyInfo _subcarriers;
        IBranchSoftKeyInfo _advanced;
        #endregion Private Variables

        #region Constructor, Initialize, Dispose/UnInitialize, Load/Save State, etc.
        /// <summary>
        /// args holds the view container passed by ProcessMeasSetupKey; both arguments go to the
        /// base panel unchanged.
        /// </summary>
        public MeasSetupPanel(IDataDictionary data, Object[] args) : base(data, args)
        {
        }
        /// <summary>
        /// Adds keys in this order: the base average keys, Demod, Meas Time, Subcarriers, overlap
        /// keys, the phase-noise option key, Advanced and the preset key. Each branch key opens its
        /// panel through a SoftPanelActivationInfo holding the panel type.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel(false);

            System.Resources.ResourceManager cResourceManager = ResourceMgr;	// Create new ResourceManager
            this.HelpContext = -1;

            AddAverageButtons();

            // make a Demod Setup branch button
            _demod.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NewTop;
            // The Demod Setup panel is created from its type when the key is pressed;
            // DemodSetupPanel takes only the data dictionary.
            _demod.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(DemodSetupPanel));
            _demod.HelpContext = -1;
            this.Add(_demod);

            // Make a Measurement Time Branch
            _measTime.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NewTop;
            _measTime.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(MeasTimePanel));
            _measTime.HelpContext = -1;
            this.Add(_measTime);

            // Make a Subcarrier branch button
            _subcarriers.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.New;
            // Unlike the other branch keys here, Subcarriers uses BranchStyle.New rather than
            // NewTop.
            _subcarriers.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(SubcarrierSetupPanel));
            _subcarriers.HelpContext = -1;
            this.Add(_subcarriers);

            AddOverlapButtons();

            AddPhNoiseOptButton();

            // Make an Advanced branch button
            _advanced.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NewTop;
            _advanced.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(AdvancedSetupPanel));
            // Advanced gets an explicit Position on top of its place in the Add sequence.
            _advanced.Position = 4;
            _advanced.HelpContext = -1;
            this.Add(_advanced);

            AddPresetButton();
            // Assigned after AddPresetButton has added the preset key.
            PresetHelpContext = 27725;
        }
        // this must match the Properties.Resources class name
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Creates a new ResourceManager on each read, using the resource set named after
            // MeasSetupPanel; every panel in this document reads this same set.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
        #endregion Constructor, Initialize, Dispose/UnInitialize, Load/Save State, etc.

        #region Connect / Event Handlers / Disconnect

        /// <summary>
        /// Subscribes to both SubCarrierNum and SubCarrierSet so the Subcarriers key label follows
        /// a change to either, then calls the handler directly so the label is right as soon as the
        /// panel connects.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter subcarrierNum = _dataDictionary[NameStringDemodWMAN.SubCarrierNum] as IIntParameter;
            subcarrierNum.AfterValueChanged += new EventHandler(OnSubcarrierChanged);

            IEnumParameter subcarrierSet = _dataDictionary[NameStringDemodWMAN.SubCarrierSet] as IEnumParameter;
            subcarrierSet.AfterValueChanged += new EventHandler(OnSubcarrierChanged);

            // Null sender and args do no harm because OnSubcarrierChanged reads both parameters
            // from the dictionary rather than from its arguments.
            this.OnSubcarrierChanged(null, null);
        }
        /// <summary>
        /// Removing a newly built delegate works because C# delegate equality compares target and
        /// method, so this detaches the handlers added in ConnectEvents; parameters absent from the
        /// dictionary are skipped.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter subcarrierNum = _dataDictionary[NameStringDemodWMAN.SubCarrierNum] as IIntParameter;
            if (subcarrierNum != null)
            {
                subcarrierNum.AfterValueChanged -= new EventHandler(OnSubcarrierChanged);
            }
            IEnumParameter subcarrierSet = _dataDictionary[NameStringDemodWMAN.SubCarrierSet] as IEnumParameter;
            if (subcarrierSet != null)
            {
                subcarrierSet.AfterValueChanged -= new EventHandler(OnSubcarrierChanged);
            }
        }
        #endregion Connect / Event Handlers / Disconnect

        #region EventHandlers
        /// <summary>
        /// Rebuilds the Subcarriers key text from the current SubCarrierSet and SubCarrierNum
        /// values.
        /// </summary>
        private void OnSubcarrierChanged(Object sender, EventArgs e)
        {
            IEnumParameter subcarrierSet = _dataDictionary[NameStringDemodWMAN.SubCarrierSet] as IEnumParameter;
            IIntParameter subcarrierNum = _dataDictionary[NameStringDemodWMAN.SubCarrierNum] as IIntParameter;

            System.Resources.ResourceManager cResourceManager = ResourceMgr;

            // The resource key is "WimaxSubcarrierSet_" followed by the set value's string form,
            // looked up in the MeasSetupPanel resources.
            string textString = cResourceManager.GetString("WimaxSubcarrierSet_" + subcarrierSet.Value.ToString());
            // Only the One set shows the chosen number: with SubCarrierNum at 5 the text becomes
            // the resource string followed by " (5)", while All or Pilots show the resource string
            // alone.
            if ((WimaxSubCarrierSet)subcarrierSet.Value == WimaxSubCarrierSet.One)
            {
                textString += " (" + subcarrierNum.Value.ToString() + ")";
            }
            _subcarriers.IndirectText = textString;

        }
        #endregion EventHandlers
    }
    // class added to define and load the custom Demod Setup Panel
    internal class DemodSetupPanel : Agilent.SA.UI.VSA.Common.VsaPanelBase
    {
        #region Private Variables
        // Private instance variables to store on this Soft Panel
        IRotarySoftKeyInfo _autoMod;
        /// <summary>
        /// _modFmt is changed outside InitializePanel too, by ModTypeEnabledChanged, which sets its
        /// Enabled flag.
        /// </summary>
        IOneOfNMenuSoftKeyInfo _modFmt;
        IActiveFunctionSoftKeyInfo _guardInt;

        #endregion Private Variables

        #region Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
        public DemodSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Watches the enabled state of DataModFmt rather than its value, and calls the handler
        /// once at connect time so the key starts in step with the parameter.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Register for any events that this class will handle here.
            if (_dataDictionary != null)
            {
                IParameter dataMod = _dataDictionary[NameStringDemodWMAN.DataModFmt] as IParameter;
                dataMod.EnabledChanged += new EventHandler(this.ModTypeEnabledChanged);
                this.ModTypeEnabledChanged(dataMod, null);
            }
        }
        /// <summary>
        /// Detaches the EnabledChanged handler added in ConnectEvents; the same delegate-equality
        /// rule as in MeasSetupPanel makes the new delegate match.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IParameter dataMod = _dataDictionary[NameStringDemodWMAN.DataModFmt] as IParameter;
                dataMod.EnabledChanged -= new EventHandler(this.ModTypeEnabledChanged);
            }
        }

        /// <summary>
        /// Adds three keys: an auto/manual rotary bound to DataModSel, a one-of-N menu bound to
        /// DataModFmt and an active-function key bound to GuardInt.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            System.Resources.ResourceManager cResourceManager = ResourceMgr;
            this.HelpContext = -1;
            // AUTO MOD Rotary SoftKey
            _autoMod.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.AutoSetSpecial;
            // Each element pairs a resource label with a WimaxSubCarrierModType value: the left
            // label with AUTO_ON, the right with AUTO_OFF and the middle with AUTO_ONCE.
            _autoMod.AddElement(ResString(cResourceManager, "_autoMod_LeftLabel"), WimaxSubCarrierModType.AUTO_ON);
            _autoMod.AddElement(ResString(cResourceManager, "_autoMod_RightLabel"), WimaxSubCarrierModType.AUTO_OFF);
            _autoMod.AddElement(ResString(cResourceManager, "_autoMod_MiddleLabel"), WimaxSubCarrierModType.AUTO_ONCE);
            _autoMod.SelectedEnumParameter = _dataDictionary[NameStringDemodWMAN.DataModSel] as IEnumParameter;
            _autoMod.HelpContext = -1;
            this.Add(_autoMod);

            // MODULATION ONE-OF-N Menu SoftKey
            _modFmt.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Bordered;
            _modFmt.MenuTitle = ResString(cResourceManager, "_modFmt_MenuTitle");
            // The menu key branches to the shared one-of-N menu panel, passing the key itself as
            // that panel's argument.
            _modFmt.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Application.OneOfNMenuPanelInfo), new object[] { _modFmt });

            _modFmt.Param = _dataDictionary[NameStringDemodWMAN.DataModFmt] as IEnumParameter;
            // One -1 entry for each of the four member names passed below.
            int[] vals = new int[4] { -1, -1, -1, -1 };
            // Adds menu members for the WimaxSubCarrierFormat values BPSK, QPSK, QAM16 and QAM64
            // to _modFmt, with the shared resource manager passed along.
            this.AddOneOfNMembers(typeof(WimaxSubCarrierFormat),
                new string[] { "BPSK", "QPSK", "QAM16", "QAM64" },
                vals,
                _modFmt,
                cResourceManager);
            // UserEnabled is fixed to true here, while Enabled is driven from the parameter's own
            // enabled state by ModTypeEnabledChanged.
            _modFmt.UserEnabled = true;
            _modFmt.HelpContext = -1;
            this.Add(_modFmt);

            // GUARD INTERVAL Active Function SoftKey
            _guardInt.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            _guardInt.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.GuardInt] as INumericParameter;
            _guardInt.HelpContext = -1;
            this.Add(_guardInt);
        }
        // this must match the Properties.Resources class name
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Reads the MeasSetupPanel resource set, so the resource keys used on this panel must
            // exist there.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
        #endregion Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.

        #region Event Handlers
        /// <summary>
        /// Copies DataModFmt's Enabled flag onto the modulation-format key. The sender is ignored
        /// and the parameter looked up again, so the direct call from ConnectEvents behaves like a
        /// real event.
        /// </summary>
        private void ModTypeEnabledChanged(object sender, EventArgs e)
        {
            IParameter dataMod = _dataDictionary[NameStringDemodWMAN.DataModFmt] as IParameter;
            _modFmt.Enabled = dataMod.Enabled;
        }

        #endregion Event Handlers
    }
    // class added to define and load the custom Meas Time Panel
    internal class MeasTimePanel : Agilent.SA.UI.VSA.Common.VsaPanelBase
    {
        #region Private Variables
        // Private instance variables to store on this Soft Panel
        IActiveFunctionSoftKeyInfo _searchLen;
        /// <summary>
        /// Keys for search length, result-length type, result length, maximum result length,
        /// measurement offset, measurement interval and preamble detection, each bound to one data
        /// dictionary parameter in InitializePanel.
        /// </summary>
        IRotarySoftKeyInfo _resLenType;
        IActiveFunctionSoftKeyInfo _resultLen;
        IActiveFunctionSoftKeyInfo _maxResLen;
        IActiveFunctionSoftKeyInfo _measOffset;
        IActiveFunctionSoftKeyInfo _measInt;
        IRotarySoftKeyInfo _pulseSearch;
        #endregion Private Variables

        #region Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
        public MeasTimePanel(IDataDictionary data) : base(data)
        {
        }
        /// <summary>
        /// Adds the seven keys in the order of the field list; this panel subscribes to no events,
        /// so key state comes only from the bound parameters.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            System.Resources.ResourceManager cResourceManager = ResourceMgr;
            this.HelpContext = -1;
            // SEARCH LENGTH Active Function SoftKey
            _searchLen.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            _searchLen.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.SearchLen] as INumericParameter;
            _searchLen.HelpContext = -1;
            this.Add(_searchLen);

            // COMPRESSED .. AVERAGE Rotary SoftKey
            _resLenType.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Vertical;
            // Three-way rotary bound to ResLenSel, pairing resource labels with the WimaxResLenSel
            // values COMPRESSED, MAX and AVERAGE.
            _resLenType.AddElement(ResString(cResourceManager, "_resLenType_LeftLabel"), WimaxResLenSel.COMPRESSED);
            _resLenType.AddElement(ResString(cResourceManager, "_resLenType_MiddleLabel"), WimaxResLenSel.MAX);
            _resLenType.AddElement(ResString(cResourceManager, "_resLenType_RightLabel"), WimaxResLenSel.AVERAGE);
            _resLenType.SelectedEnumParameter = _dataDictionary[NameStringDemodWMAN.ResLenSel] as IEnumParameter;
            _resLenType.HelpContext = -1;
            this.Add(_resLenType);

            // RESULT LENGTH Active Function soft key
            _resultLen.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.RightMenu;
            // Result length and maximum result length both use the RightMenu style, unlike the
            // Menu style of the other numeric keys here.
            _resultLen.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.ResLen] as INumericParameter;
            _resultLen.HelpContext = -1;
            this.Add(_resultLen);

            // MAX RESULT LENGTH Active Function SoftKey
            _maxResLen.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.RightMenu;
            _maxResLen.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.ResLenMax] as INumericParameter;
            _maxResLen.HelpContext = -1;
            this.Add(_maxResLen);

            // MEAS OFFSET Active Function SoftKey
            _measOffset.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            _measOffset.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.MeasOffset] as INumericParameter;
            _measOffset.HelpContext = -1;
            this.Add(_measOffset);

            // MEAS INTERVAL Active Function SoftKey
            _measInt.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            _measInt.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.MeasInterval] as INumericParameter;
            _measInt.HelpContext = -1;
            this.Add(_measInt);

            // DETECT PREAMBLE Rotary SoftKey
            _pulseSearch.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TopBottom;
            // Boolean rotary on PulseSrch: the left label stands for true and the right for false.
            _pulseSearch.AddElement(ResString(cResourceManager, "_pulseSearch_LeftLabel"), true);
            _pulseSearch.AddElement(ResString(cResourceManager, "_pulseSearch_RightLabel"), false);
            _pulseSearch.SelectedBooleanParameter = _dataDictionary[NameStringDemodWMAN.PulseSrch] as IBooleanParameter;
            _pulseSearch.HelpContext = -1;
            this.Add(_pulseSearch);
        }
        // this must match the Properties.Resources class name
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Same MeasSetupPanel resource set, so the _resLenType and _pulseSearch label keys
            // must exist there.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
          #endregion Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
    }
    // class added to define and load the custom Subcarriers Panel
    internal class SubcarrierSetupPanel : Agilent.SA.UI.VSA.Common.VsaPanelBase
    {
        #region Private Variables
        // Private instance variables to store on this Soft Panel
        IOneOfNSelectionSoftKeyInfo _all;
        /// <summary>
        /// Three keys of one one-of-N group; each carries in ButtonData the WimaxSubCarrierSet
        /// value it stands for.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _pilots;
        IOneOfNSelectionBranchSoftKeyInfo _single;

        #endregion Private Variables

        #region Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
        public SubcarrierSetupPanel(IDataDictionary data) : base(data)
        {
        }
        /// <summary>
        /// Builds a group of three keys: All and Pilots are immediate-action keys and Single
        /// branches to SubcarrierSelectPanel. The group list ties them to the SubCarrierSet
        /// parameter.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            System.Resources.ResourceManager cResourceManager = ResourceMgr;
            this.HelpContext = -1;

            OneOfNInfoList subcarrierList = new OneOfNInfoList();
            // The group is bound to SubCarrierSet, the same parameter whose changes MeasSetupPanel
            // shows on its Subcarriers key.
            subcarrierList.BindParameter = _dataDictionary[NameStringDemodWMAN.SubCarrierSet] as IEnumParameter;

            // ALL SUBCARRIERS Immediate Action SoftKey
            _all.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            _all.ButtonData = WimaxSubCarrierSet.All;
            // Clicking All or Pilots runs OnButtonClick, which calls Previous().
            _all.Click = new EventHandler(OnButtonClick);
            _all.HelpContext = -1;
            this.Add(_all);

            // PILOTS Immediate Action SoftKey
            _pilots.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            _pilots.ButtonData = WimaxSubCarrierSet.Pilots;
            _pilots.Click = new EventHandler(OnButtonClick);
            _pilots.HelpContext = -1;
            this.Add(_pilots);

            // SINGLE SUBCARRIER Branch SoftKey
            _single.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.New;
            _single.ButtonData = WimaxSubCarrierSet.One;
            // Single has no Click handler; it opens SubcarrierSelectPanel, where SubCarrierNum is
            // set.
            _single.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(SubcarrierSelectPanel));
            _single.HelpContext = -1;
            this.Add(_single);

            // The group is filled and registered in OneOfNInfoListCollection only after all three
            // keys have been set up and added.
            subcarrierList.AddRange(new ISoftKeyInfo[] { _all, _pilots, _single });
            OneOfNInfoListCollection.Add(subcarrierList);
        }
        // this must match the Properties.Resources class name
        protected System.Resources.ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
        #endregion Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.

        #region Connect / Event Handlers / Disconnect
        /// <summary>
        /// Shows the current subcarrier number on the Single key at connect time and after each
        /// change. The direct call passes the parameter as sender because OnSubcarrierNumChanged
        /// reads the value from its sender.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter subcarrierNum = _dataDictionary[NameStringDemodWMAN.SubCarrierNum] as IIntParameter;
            subcarrierNum.AfterValueChanged += new EventHandler(OnSubcarrierNumChanged);
            this.OnSubcarrierNumChanged(subcarrierNum, null);
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Looks the parameter up again so the handler added in ConnectEvents can be removed; a
            // missing entry is skipped.
            IIntParameter subcarrierNum = _dataDictionary[NameStringDemodWMAN.SubCarrierNum] as IIntParameter;
            if (subcarrierNum != null)
            {
                subcarrierNum.AfterValueChanged -= new EventHandler(OnSubcarrierNumChanged);
            }
        }
        #endregion Connect / Event Handlers / Disconnect

        #region Event Handlers
        /// <summary>
        /// Shared by All and Pilots; it uses neither argument, only calls Previous().
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            Previous();
        }
        /// <summary>
        /// Precondition: the sender must be the SubCarrierNum parameter, as both the subscription
        /// and the direct call in ConnectEvents supply; the number's string form becomes the Single
        /// key's text, for example "5".
        /// </summary>
        private void OnSubcarrierNumChanged(object sender, EventArgs e)
        {
            IIntParameter subcarrierNum = sender as IIntParameter;
            _single.IndirectText = subcarrierNum.Value.ToString();
        }
        #endregion Event Handlers
    }
    // class added to define and load the custom Panel for Subcarriers
    internal class SubcarrierSelectPanel : Agilent.SA.UI.VSA.Common.VsaPanelBase
    {
        #region Private Variables
        // Private instance variables to store on this Soft Panel
        IActiveFunctionSoftKeyInfo _subcarrier;

        #endregion Private Variables

        #region Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
        public SubcarrierSelectPanel(IDataDictionary data) : base(data)
        {
        }
        /// <summary>
        /// Panel with a single key bound to SubCarrierNum, the value MeasSetupPanel appends in
        /// parentheses when the One set is chosen.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            System.Resources.ResourceManager cResourceManager = ResourceMgr;
            this.HelpContext = -1;
            _subcarrier.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            _subcarrier.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.SubCarrierNum] as INumericParameter;
            _subcarrier.HelpContext = -1;
            this.Add(_subcarrier);

            // The subcarrier key is made the panel's ActiveFunction after it has been added.
            ActiveFunction = _subcarrier;
        }
        // this must match the Properties.Resources class name
        protected System.Resources.ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
        #endregion Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.

    }
    // class added to define and load the custom Advanced Panel
    internal class AdvancedSetupPanel : Agilent.SA.UI.VSA.Common.VsaPanelBase
    {
        #region Private Variables
        // Private instance variables to store on this Soft Panel
        IActiveFunctionSoftKeyInfo _subchanIdx;
        /// <summary>
        /// Keys for subchannel index, symbol time adjustment, pilot tracking branch, equalizer
        /// training menu, normalize, nominal bandwidth and bandwidth ratio.
        /// </summary>
        IActiveFunctionSoftKeyInfo _symTimeAdj;
        IBranchSoftKeyInfo _pilotTrack;
        IOneOfNMenuSoftKeyInfo _eqTraining;
        IRotarySoftKeyInfo _normalize;
        IActiveFunctionSoftKeyInfo _nomBW;
        IActiveFunctionSoftKeyInfo _bwRatio;
        #endregion Private Variables

        #region Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
        public AdvancedSetupPanel(IDataDictionary data) : base(data)
        {
        }
        /// <summary>
        /// Adds the seven keys in field order; pilot tracking branches to PilotTrackPanel, and
        /// equalizer training opens the shared one-of-N menu panel as the modulation-format key
        /// does.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            System.Resources.ResourceManager cResourceManager = ResourceMgr;
            this.HelpContext = -1;
            // SUBCHAN IDX Menu Function
            _subchanIdx.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.RightMenu;
            _subchanIdx.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.SubchanIdx] as INumericParameter;
            _subchanIdx.HelpContext = -1;
            this.Add(_subchanIdx);

            // SYM TIME ADJUST Active Function SoftKey
            _symTimeAdj.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.RightMenu;
            _symTimeAdj.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.SymbolTimeAdjust] as INumericParameter;
            _symTimeAdj.HelpContext = -1;
            this.Add(_symTimeAdj);

            // PILOT TRACKING Soft Key
            _pilotTrack.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NewTop;
            _pilotTrack.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(PilotTrackPanel));
            _pilotTrack.HelpContext = -1;
            this.Add(_pilotTrack);

            // EQ TRAINING One of N
            _eqTraining.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Descriptive;
            _eqTraining.Param = _dataDictionary[NameStringDemodWMAN.EqTraining] as IEnumParameter;
            _eqTraining.MenuTitle = ResString(cResourceManager, "_eqTraining_MenuTitle");
            _eqTraining.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Application.OneOfNMenuPanelInfo), new object[] { _eqTraining });
            // Two WimaxEqTraining members, ChanEst and ChanEstData, each with one -1 entry.
            AddOneOfNMembers(typeof(WimaxEqTraining), new string[] { "ChanEst", "ChanEstData" }, new int[] { -1, -1 }, _eqTraining, cResourceManager);
            _eqTraining.HelpContext = -1;
            this.Add(_eqTraining);

            // NORMALIZE Rotary Soft Key
            _normalize.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TopBottom;
            // Both the left and right resource labels go to a single AddElement call; the key is
            // bound to the Normalize boolean parameter.
            _normalize.AddElement(ResString(cResourceManager, "_normalize_LeftLabel"), ResString(cResourceManager, "_normalize_RightLabel"));
            _normalize.SelectedBooleanParameter = _dataDictionary[NameStringDemodWMAN.Normalize] as IBooleanParameter;
            _normalize.HelpContext = -1;
            this.Add(_normalize);

            // BW Active Function SoftKey
            _nomBW.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Menu;
            _nomBW.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.BW] as INumericParameter;
            _nomBW.HelpContext = -1;
            this.Add(_nomBW);

            // EFF TO NOM RATIO Active Function SoftKey
            _bwRatio.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.HybridRightMenu;
            // The hybrid key is bound to both a numeric value, BWRatio, and a boolean,
            // BWRatioAuto.
            _bwRatio.SelectedDataParameter = _dataDictionary[NameStringDemodWMAN.BWRatio] as INumericParameter;
            _bwRatio.SelectedBooleanParameter = _dataDictionary[NameStringDemodWMAN.BWRatioAuto] as IBooleanParameter;
            _bwRatio.HelpContext = -1;
            this.Add(_bwRatio);
        }
        // this must match the Properties.Resources class name
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Same MeasSetupPanel resource set, so the _eqTraining and _normalize resource keys
            // must exist there.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }

        #endregion Constructor, Initialize, Dispose/Uninitialize, Load/Save State, etc.
    }
    #endregion Soft Panel Classes
}
