/*
 * Provides the view container and soft-key panels for an analog demodulation measurement. The
 * container listens to the view-preset parameter and swaps the result layout, and its setup,
 * display and trace keys open the matching panels. MeasSetupPanel branches to DemodSetupPanel,
 * which binds the demodulation controls to data-dictionary parameters and enables them according
 * to the demodulation type. TraceDetectorPanel and AnDemodDataNameOneOfNMenuPanelInfo rewrite
 * trace-data labels and readbacks that hold a "{0}" placeholder with the localized name of the
 * current demodulation type. Each panel subscribes to DemodType in ConnectEvents, runs its handler
 * once straight away to match the current value, and unsubscribes in DisconnectEvents.
 */
namespace Agilent.SA.Measurements.DemodAna {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System.Resources;

    using Agilent.SA.UI.VSA.Common;
    using Agilent.SA.Vsa;
    using Agilent.SA.Vsa.LTE.Measurement.Pres;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application;
    using Agilent.SA.Application.UserInterface;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.Measurements.VSA.Display;
    using Agilent.TM.MeasurementFramework;

    using TraceName = Keysight.SA.Data.IntStringLookup;
    using ElementInfo = Agilent.SA.UI.VSA.Common.ElementSelectPanelInfo.ElementListInfo;
    using TransFormControl = Agilent.SA.UI.VSA.Common.TransFormControl;
    using AnDemodSoftPanels = Agilent.SA.Measurements.DemodAna.SoftPanels;
    using Range = Keysight.SA.Data.IRange;

    [DesignerCategory("")]
    public class DemodAnaMeasViewContainer : Agilent.SA.Measurements.VSA.Display.VsaMeasViewContainer
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Hooks both DataTouched and AfterValueChanged on the preset parameter, so the layout is
        /// applied again when the value is touched without changing as well as when it changes. The
        /// "as" cast yields null if the entry is not an IEnumParameter, and the subscription on the
        /// next line would then throw.
        /// </summary>
        public DemodAnaMeasViewContainer(Agilent.SA.Application.IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView) :
            base(theMeas, parentView)
        {            
            InitializeComponent();
            IEnumParameter param = base.DataDictionary[NameStringAnDemod.PresetView] as IEnumParameter;
            param.DataTouched += new EventHandler(OnViewPresetChanged);
            param.AfterValueChanged += new EventHandler(OnViewPresetChanged);
        }

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose, then lets the
        /// base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the name and size are set; ResumeLayout(false) resumes it
        /// without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
			base.Name = "DemodAnaMeasViewContainer";
            base.Size = new System.Drawing.Size(856, 528);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The measurement-setup key opens MeasSetupPanel through the shared panel base.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
        }

        protected override void ProcessViewDisplayKey()
        {
            // Unlike the other keys, the view/display panel gets this container as a constructor
            // argument.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new Object[] { this }));
        }

        protected override void ProcessTraceKey()
        {
            this.PanelBase.SetContext( new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
        }

        /// <summary>
        /// The default-view preset reuses the same path as a user-chosen preset.
        /// </summary>
        protected override void PresetDefaultView()
        {
            PresetView(AnDemodViewPresets.Default);
        }

        /// <summary>
        /// Shared by both preset events; the sender is the preset parameter and its value is cast
        /// straight to AnDemodViewPresets.
        /// </summary>
        private void OnViewPresetChanged(object sender, EventArgs e)
        {
            IEnumParameter param = sender as IEnumParameter;
            AnDemodViewPresets which = (AnDemodViewPresets)param.Value;
            PresetView(which);
        }

        /// <summary>
        /// The name array and the Y-coordinate array are paired by index, so both must keep the
        /// same length and order. Only Default and DemodAndTime are handled, and any other preset
        /// value leaves the current layout as it is. Default gives four traces, all in dBm log
        /// power; DemodAndTime gives two, CCDF1 in log percent and Main Time1 in dBm.
        /// </summary>
        private void PresetView(AnDemodViewPresets which)
        {
            if( which == AnDemodViewPresets.Default )
            {
                this.SetResults(
                    new string[] { "AnDemod Spectrum1", 
                                   "AnDemod Main Time1",
                                   "Spectrum1",
                                   "Main Time1"
                                 },
                    new YCoordinateType[] {
                                YCoordinateType.MeasBW_ILogPowerdBm,
                                YCoordinateType.MeasBW_ILogPowerdBm,
                                YCoordinateType.MeasBW_ILogPowerdBm,
                                YCoordinateType.MeasBW_ILogPowerdBm
                    }
                );
            }
            else if( which == AnDemodViewPresets.DemodAndTime )
            {
                this.SetResults(
                    new string[] { "CCDF1", 
                                   "Main Time1"
                                 },
                    new YCoordinateType[] {
                                YCoordinateType.Magnitude_Log10Percent,
                                YCoordinateType.MeasBW_ILogPowerdBm
                    }
                );
            }
        }
    }

    /// <summary>
    /// The measurement-setup menu for this measurement. The order of the Add calls sets the key
    /// order, and AddPageBreak starts the second page with the overlap, phase-noise and preset
    /// keys.
    /// </summary>
    internal class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
    {
        /// <summary>
        /// Branch key that opens DemodSetupPanel from the setup menu.
        /// </summary>
        private IBranchSoftKeyInfo _demod;

        public MeasSetupPanel(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data) { }

        protected override void InitializePanel()
        {
            // Calls the base overload with false before any keys are added.
            InitializePanel( false);

            ResourceManager resource = this.ResourceMgr;

            this.HelpContext = 25933;

            this.AddAverageButtons();

            _demod.ButtonStyle = BranchStyle.MainLabelOnly;
            _demod.BranchContext = new SoftPanelActivationInfo(typeof(DemodSetupPanel));            
            // Places the demodulation branch at key position 3, after the average keys.
            _demod.Position = 3;
            this.Add( _demod );

            this.AddPageBreak();

            this.AddOverlapButtons();

            this.AddPhNoiseOptButton();

            this.AddPresetButton();
            // The preset help context is set after the preset button is added.
            this.PresetHelpContext = 21228;
        }

        /// <summary>
        /// Builds a new ResourceManager on each access, reading this class's resources.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(MeasSetupPanel)); }
        }
    }

    /// <summary>
    /// Submenu holding the demodulation type, AM units and automatic frequency and phase keys, each
    /// bound to a DemodType-related parameter in the data dictionary.
    /// </summary>
    internal class DemodSetupPanel : VsaPanelBase
    {
        IOneOfNMenuSoftKeyInfo _demodType;
        IRotarySoftKeyInfo _amUnits;
        IRotarySoftKeyInfo _autoFreq;
        IRotarySoftKeyInfo _autoPhase;

        public DemodSetupPanel(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            // Strings are looked up in MeasSetupPanel's resources, because ResourceMgr below is
            // built from that type.
            ResourceManager resource = this.ResourceMgr;

            this.HelpContext = 21219;

            _demodType.ButtonStyle = OneOfNBranchStyle.ButtonOnly;
            _demodType.Param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            // Adds one one-of-N member for each listed demodulation name, mapped onto
            // AnalogDemodType, with all of them writing the DemodType parameter.
            this.AddOneOfNMembers( typeof(AnalogDemodType), 
                new String[] {"AM", "FM", "PM"},
                _demodType,resource);
            _demodType.HelpContext = 21220;
            this.Add( _demodType );

            _amUnits.ButtonStyle = RotaryStyle.Horizontal;
            // Horizontal rotary key with two choices, each label mapped to an AMDemodUnitType
            // value that goes to the AMUnits parameter.
            _amUnits.AddElement( ResString( resource, "AMDemodUnitType_Am"), AMDemodUnitType.AmPeak);
            _amUnits.AddElement( ResString( resource, "AMDemodUnitType_Pct"), AMDemodUnitType.Percent);
            _amUnits.SelectedEnumParameter = _dataDictionary[NameStringAnDemod.AMUnits] as IEnumParameter;
            _amUnits.UserEnabled = true;
            _amUnits.HelpContext = 21221;
            this.Add( _amUnits );

            _autoFreq.ButtonStyle = RotaryStyle.MainLabelOnly;
            // Boolean rotary key with a left label and a right label, bound to the AutoFreq
            // parameter.
            _autoFreq.AddElement( ResString( resource, "_autoFreq_LeftLabel"), ResString( resource, "_autoFreq_RightLabel"));
            _autoFreq.SelectedBooleanParameter = _dataDictionary[NameStringAnDemod.AutoFreq] as IBooleanParameter;
            _autoFreq.UserEnabled = true;
            _autoFreq.HelpContext = 21222;
            this.Add( _autoFreq );

            _autoPhase.ButtonStyle = RotaryStyle.MainLabelOnly;
            // Same pattern as the auto-frequency key, bound to AutoPhase.
            _autoPhase.AddElement( ResString( resource, "_autoPhase_LeftLabel"), ResString( resource, "_autoPhase_RightLabel"));
            _autoPhase.SelectedBooleanParameter = _dataDictionary[NameStringAnDemod.AutoPhase] as IBooleanParameter;
            _autoPhase.UserEnabled = true;
            _autoPhase.HelpContext = 21224;
            this.Add( _autoPhase );
            
        }

        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(MeasSetupPanel)); }
        }

        /// <summary>
        /// Subscribes first, then calls the handler once so the enabled states match the current
        /// demodulation type before any change arrives.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            param.AfterValueChanged += new EventHandler(OnDemodTypeChanged);
            OnDemodTypeChanged( param, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            // Guards against a missing parameter on teardown. Removing a newly made delegate still
            // works, because delegates compare equal by target and method.
            if( param != null )
                param.AfterValueChanged -= new EventHandler(OnDemodTypeChanged);
        }

        /// <summary>
        /// Enables only the keys that apply: AM enables AM units only; FM enables auto-frequency
        /// only; PM enables auto-frequency and auto-phase.
        /// </summary>
        private void OnDemodTypeChanged(object sender, EventArgs e)
        {
            IEnumParameter param = sender as IEnumParameter;
            AnalogDemodType which = (AnalogDemodType)param.Value;
            _amUnits.Enabled = (which == AnalogDemodType.AM);
            _autoFreq.Enabled = (which != AnalogDemodType.AM);
            _autoPhase.Enabled = (which == AnalogDemodType.PM);
        }

    }

    /// <summary>
    /// Trace menu whose data-name choices include a demodulation submenu, with labels that follow
    /// the current demodulation type.
    /// </summary>
    internal class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        IOneOfNMenuSoftKeyInfo _data;

        public TraceDetectorPanel(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data) { }

        protected override Type DataNamePanelType
        {
            get { return typeof( AnDemodDataNameOneOfNMenuPanelInfo); }
        }

        /// <summary>
        /// Keeps the root data menu in _data so later DemodType changes can rewrite its readbacks.
        /// The order of the group calls sets the menu order, and only the channel group gets the
        /// help context.
        /// </summary>
        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            ITraceView trc = this.ActiveTrc;
            _data = data;
            int helpContext = 21240;

            AddDataNamesChannel(trc, data, helpContext);
            AddDataNamesStatistical(trc, data);
            AddDataNamesDemod(trc, data);
            AddDataNamesACP(trc, data);
            AddDataNamesOBW(trc, data);
            AddDataNamesRegister(trc, data);
            AddDataNamesNoData(trc, data);

            AdjustChannelKeyLabel(data);
        }

        /// <summary>
        /// Expects the first key of the root menu to be the channel submenu and gives it the
        /// pre-demodulation label.
        /// </summary>
        private void AdjustChannelKeyLabel(IOneOfNMenuSoftKeyInfo data)
        {
            List<object> keyList = data.Key as List<object>;
            IOneOfNMenuSoftKeyInfo channelMenu = keyList[0] as IOneOfNMenuSoftKeyInfo;
            channelMenu.LabelText1 = ResString(ResourceMgr, "_preDemod_LabelText1" );
        }

        private void AddDataNamesDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resource = ResourceMgr;
            IOneOfNMenuSoftKeyInfo sub = AnDemodDataNameSubmenu(data, "_demod", resource);
            sub.HelpContext = 21241;
            // Names and help contexts are paired by index; the empty entry goes with -1 and has no
            // help topic of its own.
            String[] names = new String[] {
                "AnDemod Spectrum1",
                "AnDemod Inst Spec1",
                "AnDemod Main Time1",
                "AnDemod Gate Time1",
                "AnDemod Inst Main Time1",
                "",
                "AnDemod PSD1",
                "AnDemod CCDF1",
                "AnDemod CDF1",
                "AnDemod PDF1",
                "AnDemod Auto Correl1",
            };
            int[] helpcont = new int[] {
                21242,
                21243,
                21244,
                21245,
                21246,
                -1,
                21247,
                21248,
                21249,
                21250,
                21251,
            };
            this.AddNames(names,helpcont,sub,resource);
        }

        /// <summary>
        /// Builds a submenu that shares the parent's parameter and help context, so choices made in
        /// it write the same trace-data parameter. Its branch opens
        /// AnDemodDataNameOneOfNMenuPanelInfo with the menu and resources as arguments, and the
        /// label key is the name plus "_LabelText1", so "_demod" becomes "_demod_LabelText1".
        /// </summary>
        private IOneOfNMenuSoftKeyInfo AnDemodDataNameSubmenu(IOneOfNMenuSoftKeyInfo parent,string name,ResourceManager res)
        {
            IOneOfNMenuSoftKeyInfo menu = null;
            menu = SoftKeyInfoFactory.CreateInstance(menu);
            menu.Name = name;
            menu.BranchContext = new SoftPanelActivationInfo(typeof( AnDemodDataNameOneOfNMenuPanelInfo), new Object[] { menu, res});
            menu.LabelText1 = ResString(res, name + "_LabelText1");
            menu.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.ButtonOnly;;
            menu.Param = parent.Param;
            menu.HelpContext = parent.HelpContext;
            parent.Add( menu);
            return menu;
        }

        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(AnDemodSoftPanels.TraceDetectorPanel)); }
        }

        /// <summary>
        /// Subscribes and syncs right away, as in DemodSetupPanel; this relies on _data having been
        /// set by AddDataNames first.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            param.AfterValueChanged += new EventHandler(OnDemodTypeValueChanged);
            OnDemodTypeValueChanged(param, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            if( param != null )
                param.AfterValueChanged -= new EventHandler(OnDemodTypeValueChanged);
        }

        /// <summary>
        /// Maps the type to a localized name from MeasSetupPanel's resources; any value other than
        /// AM or FM takes the PM string. It then rewrites the readbacks under _data and refreshes
        /// them.
        /// </summary>
        private void OnDemodTypeValueChanged(object sender, EventArgs e)
        {
            ResourceManager res = new ResourceManager(typeof(MeasSetupPanel));
            IEnumParameter param = sender as IEnumParameter;
            AnalogDemodType which = (AnalogDemodType)param.Value;
            String selected;
            switch (which)
            {
                case AnalogDemodType.AM:
                    selected = res.GetString("AnalogDemodType_AM");
                    break;
                case AnalogDemodType.FM:
                    selected = res.GetString("AnalogDemodType_FM");
                    break;
                default:
                    selected = res.GetString("AnalogDemodType_PM");
                    break;
            }
            SetReadback(_data, selected);
            _data.RefreshReadback();
        }

        /// <summary>
        /// Walks the menu keys recursively. Entries of type object[] hold a name at index 0 and a
        /// readback at index 1. A readback is replaced only while it still contains "{0}": the
        /// name, with spaces turned into underscores ("AnDemod Spectrum1" becomes
        /// "AnDemod_Spectrum1"), selects the resource format, which is filled with the demodulation
        /// name.
        /// </summary>
        private void SetReadback(IOneOfNMenuSoftKeyInfo data, String demodName)
        {
            ResourceManager resource = ResourceMgr;
            foreach ( object key in ( data.Key as List<object>))
            {
                if( key is object[] )
                {
                    object[] objs = key as object[];
                    String readback = objs[1].ToString();
                    if( readback != null && readback.Contains("{0}"))
                    {
                        String label = resource.GetString( objs[0].ToString().Replace( " ", "_"));
                        String newlabel = String.Format( label, demodName);
                        objs[1] = newlabel;
                    }
                }
                else if( key is OneOfNMenuSoftKeyInfo )
                {
                    SetReadback( key as IOneOfNMenuSoftKeyInfo, demodName);
                }
            }
        }
    }

    /// <summary>
    /// Panel opened from a data-name submenu. It keeps its selection labels and nested readbacks in
    /// step with the demodulation type.
    /// </summary>
    internal class AnDemodDataNameOneOfNMenuPanelInfo : DataNameOneOfNMenuPanelInfo
    {
        public AnDemodDataNameOneOfNMenuPanelInfo(IDataDictionary data, Object[] args) : base(data, args) { }
        
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            param.AfterValueChanged += new EventHandler(OnDemodTypeValueChanged);
            OnDemodTypeValueChanged(param, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter param = _dataDictionary[NameStringAnDemod.DemodType] as IEnumParameter;
            if (param != null)
                param.AfterValueChanged -= new EventHandler(OnDemodTypeValueChanged);
        }

        /// <summary>
        /// The title resource key is the runtime class name plus "_Title", and the active trace
        /// index is formatted into it; if the key is missing, the title falls back to "missing".
        /// </summary>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);
            ResourceManager rm = new ResourceManager(typeof(AnDemodSoftPanels.TraceDetectorPanel));
            StringBuilder sb = new StringBuilder(this.GetType().Name).Append("_Title");
            String res = rm.GetString(sb.ToString());
            if (res == null)
            {
                this.Title = "missing";
                return;
            }
            else
            {
                this.Title = String.Format(res, this.ActiveTrcInx);
            }
        }

        /// <summary>
        /// Selection keys are relabeled from _res using their button data with spaces turned into
        /// underscores, then formatted with the demodulation name. Nested menus have their
        /// readbacks rewritten and refreshed.
        /// </summary>
        private void OnDemodTypeValueChanged( object sender, EventArgs e)
        {
            IEnumParameter param = sender as IEnumParameter;
            AnalogDemodType which = (AnalogDemodType)param.Value;
            ResourceManager res = new ResourceManager(typeof(MeasSetupPanel));
            String selected;
            switch (which)
            {
                case AnalogDemodType.AM:
                    selected = res.GetString("AnalogDemodType_AM");
                    break;
                case AnalogDemodType.FM:
                    selected = res.GetString("AnalogDemodType_FM");
                    break;
                default:
                    selected = res.GetString("AnalogDemodType_PM");
                    break;
            }
            foreach( Object info in this.InfoList)
            {
                if( info is IOneOfNSelectionSoftKeyInfo )
                {
                    IOneOfNSelectionSoftKeyInfo data = info as IOneOfNSelectionSoftKeyInfo;
                    String label = _res.GetString( (data.ButtonData as string).Replace( " ", "_"));
                    String newlabel = String.Format(label, selected);
                    OneOfNMenuPanelInfo.SetKeyLabels(data, newlabel, (String)null);
                }
                else if ( info is IOneOfNMenuSoftKeyInfo)
                {
                    IOneOfNMenuSoftKeyInfo data = info as IOneOfNMenuSoftKeyInfo;
                    SetReadback(data, selected);
                    data.RefreshReadback();
                }
            }
        }

        /// <summary>
        /// Unlike the TraceDetectorPanel version, this tests the resource string for "{0}" rather
        /// than the current readback, so a readback is reformatted on every change of demodulation
        /// type, even after an earlier replacement.
        /// </summary>
        private void SetReadback(IOneOfNMenuSoftKeyInfo data, String demodName)
        {
            ResourceManager resource = new ResourceManager(typeof(AnDemodSoftPanels.TraceDetectorPanel));
            foreach (object key in (data.Key as List<object>))
            {
                if (key is object[])
                {
                    object[] objs = key as object[];
                    String readback = objs[1].ToString();
                    String resString = resource.GetString(objs[0].ToString().Replace(" ", "_"));
                    if (resString != null && resString.Contains("{0}"))
                    {
                        String label = resString;
                        String newlabel = String.Format(label, demodName);
                        objs[1] = newlabel;
                    }
                }
                else if (key is OneOfNMenuSoftKeyInfo)
                {
                    SetReadback(key as IOneOfNMenuSoftKeyInfo, demodName);
                }
            }
        }
    }
}
