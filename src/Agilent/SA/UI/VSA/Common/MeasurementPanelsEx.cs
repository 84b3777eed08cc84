using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
    using SoftPanel = Agilent.SA.AppCommon.SoftPanel;
    /// <summary>
    /// Trace panel for demodulated data
    /// </summary>
    public class TraceDetectorPanelEx : TraceDependentPanel
    {
        private IOneOfNBranchSoftKeyInfo _trace;
        protected IOneOfNMenuSoftKeyInfo _data;
        private IOneOfNMenuSoftKeyInfo _format;
        private IBranchSoftKeyInfo _demod;
        private IBranchSoftKeyInfo _copyReg;
        private IBranchSoftKeyInfo _phase;
        private IBranchSoftKeyInfo _acpSetup;
        private IBranchSoftKeyInfo _obwSetup;
        private IImmediateActionSoftKeyInfo _trcInd;
        private int _lastTrc = -1;

        public TraceDetectorPanelEx(IDataDictionary data)
            : base(data)
        {
        }

        #region Initializer
        protected override void InitializePanel()
        {
                base.InitializePanel();

            ResourceManager res = ResourceMgr;
            HelpContext = 25893; // in demod_menu.htm

            //////////////////////////////////////////////////////
            // Key: "Traces (1-6)"
            //  Branch key: allows user to select the current
            //  active trace.
            _trace.ButtonStyle = OneOfNBranchStyle.Menu1of1;
            // Position 0 with InAllPages keeps trace selection on the first key of every page of
            // this panel.
            _trace.Position = 0;
            _trace.InAllPages = true;
            // The trace key opens a one-of-N trace list instead of cycling, and its selection is
            // written through the ActiveTrace parameter.
            _trace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
            Add(_trace);
            
            ////////////////////////////////////////////////////// 
            // Key: "Data/Main Time"
            //  Branch of OneOfN (1) key: allows the user to view a submenu
            //  containing a list of all the possible measured or
            //  demodulated data arrays, and allows the user to select
            //  which one to make visible in the current active
            //  measurement trace. 
            _data.BranchContext = new SoftPanelActivationInfo(DataNamePanelType, new object[] { _data, res });
            _data.ButtonStyle = OneOfNBranchStyle.Menu1of1;
            _data.HelpContext = 25798; // in data_sources.htm

            // The custom key runs before AddDataNames because DataNameSubmenu copies the parent's
            // Param into each submenu when the submenu is created. Setting Param afterwards would
            // leave the submenus bound to the old value.
            AddCustomKey();
            AddDataNames(_data);
            Add(_data);

            //////////////////////////////////////////////////////
            // Key: "Format"
            //  Branch of OneOfN key: allows user to select how the
            // data in the active data array should be displayed (logrithmic
            // magnitude, vectors, eye diagram, etc)
            _format.BranchContext = new SoftPanelActivationInfo(typeof(FormatOneOfNMenuPanelInfo), new object[] { _format, res });
            _format.ButtonStyle = OneOfNBranchStyle.Menu1of1;
            _format.Add(YCoordinateType.LogMagnitude, ResString(res, "LogMag_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.LinearMagnitude, ResString(res, "LinMag_LabelText1"), ResString(res, "LinMag_Supplemental"), null, -1, null);
            _format.Add(YCoordinateType.Real, ResString(res, "Real_LabelText1"), ResString(res, "Real_Supplemental"), null, -1, null);
            _format.Add(YCoordinateType.Imag, ResString(res, "Imag_LabelText1"), ResString(res, "Imag_Supplemental"), null, -1, null);
            _format.Add(YCoordinateType.IQ, ResString(res, "IQ_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.Vectors, ResString(res, "Const_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.WrapPhase, ResString(res, "WrapPhase_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.Phase, ResString(res, "UnwrapPhase_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.EyeDiagramI, ResString(res, "EyeI_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.EyeDiagramQ, ResString(res, "EyeQ_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.Trellis, ResString(res, "Trellis_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.GroupDelay, ResString(res, "GroupDelay_LabelText1"), null, null, -1, null);
            _format.Add(YCoordinateType.LogMagnitudeLinearFrequency, ResString(res, "LogMagLin_LabelText1"), ResString(res, "LogMagLin_Supplemental"), null, -1, null);
            _format.HelpContext = 25713; // in data_display_2.htm
            Add(_format);

            AddCustomKey1();

            //////////////////////////////////////////////////////
            // Key: "Demod"
            //  Branch key: calls up a new panel containing the keys associated 
            //  with demod, symbol blocking and residuals.  You will rarely need these
            //  for processing time data, but it doesn't seem right to leave
            //  them out.  
            _demod.ButtonStyle = BranchStyle.Normal;
            _demod.BranchContext = new SoftPanelActivationInfo(typeof(DemodTraceSetupPanel));
            Add(_demod);

            _copyReg.ButtonStyle = BranchStyle.Normal;
            _copyReg.BranchContext = new SoftPanelActivationInfo(typeof(CopyToRegPanel));
            _copyReg.HelpContext = 25806; // in measrec.htm
            Add(_copyReg);

            //////////////////////////////////////////////////////
            // Key: "Phase Delay"
            //  Branch key: launches the phase delay panel
            _phase.ButtonStyle = BranchStyle.Normal;
            _phase.BranchContext = new SoftPanelActivationInfo(typeof(PhaseDelayPanel));
            Add(_phase);

            //////////////////////////////////////////////////////
            // Key: "ACP Setup / On/Off"
            //  Branch key: this has a proper panel type, but has a suplemental
            //  line containing a Binary display indicator: launches the ACP setup panel
            _acpSetup.ButtonStyle = BranchStyle.Binary;
            _acpSetup.BranchContext = new SoftPanelActivationInfo(typeof(AcpSetupPanel));
            Add(_acpSetup);

            //////////////////////////////////////////////////////
            // Key: "OBW Setup / On/Off"
            //  Branch key: this has a proper panel type, but also has a 
            //  2nd line with a binary display indicator: launches the OBW setup panel
            _obwSetup.ButtonStyle = BranchStyle.Binary;
            _obwSetup.BranchContext = new SoftPanelActivationInfo(typeof(ObwSetupPanel));
            Add(_obwSetup);

            //////////////////////////////////////////////////////
            // Key: "Trace Indicator"
            //   Immediate Action key:  launches a dialog box
            _trcInd.ButtonStyle = ImmediateActionStyle.Normal;
            _trcInd.Click += new EventHandler(this.OnTrcIndClick);
            _trcInd.HelpContext = 25896;
            Add(_trcInd);
        }
        #endregion

        protected virtual void AddCustomKey()
        {
            // This is the default binding with no trace index. UpdateDataKey replaces it with the
            // indexed key for the active trace whenever the active trace changes.
            _data.Param = TrcKey(NameStringTrace.DataName);
        }

        protected virtual void AddCustomKey1()
        {
            // nothing here
        }

        protected virtual Type DataNamePanelType
        {
            get { return typeof(DataNameOneOfNMenuPanelInfo); }
        }

        protected virtual void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            ITraceView trc = ActiveTrc;

            // "Channel"
            AddDataNamesChannel(trc as TraceViewBase, data);

            // "Acp Summary"
            AddDataNamesACP(trc, data);

            // "Obw Summary"
            AddDataNamesOBW(trc, data);

            // "Register ..."
            AddDataNamesRegister(trc, data);
            AddDataNamesNoData(trc, data);
        }

        protected virtual void AddDataNamesChannel(TraceViewBase trc, IOneOfNMenuSoftKeyInfo data)
        {
            int helpCtx = 23232;
            AddDataNamesChannel(trc, data, helpCtx);
        }

        protected virtual void AddDataNamesChannel(TraceViewBase trc, IOneOfNMenuSoftKeyInfo data, int helpCtx)
        {
            ResourceManager res = ResourceMgr;

            // "_channel"
            IOneOfNMenuSoftKeyInfo subranges = DataNameSubmenu(data, "_channel", res);
            subranges.HelpContext = helpCtx;

            string[] names;
            int[] ids;

            if (InputPort == SignalInput.SAParallel)
            {
                names = new string[] { "Spectrum1", "Inst Spec1", "Main Time1", "Gate Time1", "Inst Main Time1", "Raw Main Time I1", "Raw Main Time Q1", "PSD1", "Auto Correl1" };
                ids = new int[] { 25900, 25901, 25902, 25904, 25903, 25905, 25905, 25906, 25910 };
                AddNames(names, ids, subranges, res);
                return;
            }
            else
            {
                names = new string[] { "Spectrum1", "Inst Spec1", "Main Time1", "Gate Time1", "Inst Main Time1", "Raw Main Time1", "PSD1", "Auto Correl1"};
                ids = new int[] { 25900, 25901, 25902, 25904, 25903, 25905, 25906, 25910 };
                AddNames(names, ids, subranges, res);
                return;
            }
        }
        protected SignalInput InputPort
        {
            get
            {
                // When the dictionary has no "Input Port" enum parameter, SAType1 is assumed,
                // which selects the single raw main time list.
                IEnumParameter inputPortParam = _dataDictionary["Input Port"] as IEnumParameter;

                if (inputPortParam != null)
                    return (SignalInput)inputPortParam.Value;
                else
                    return SignalInput.SAType1;
            }
        }

        protected virtual void AddDataNamesStatistical(TraceViewBase trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager res = ResourceMgr;

            // "_statistical"
            IOneOfNMenuSoftKeyInfo subranges = DataNameSubmenu(data, "_statistical", res);
            subranges.HelpContext = 30229;
            string[] names = new string[] { "CCDF1", "CDF1", "PDF1" };

            int[] ids = new int[] { 25907, 25908, 25909 };

            AddNames(names, ids, subranges, res);
        }

        // Adds data in 'Acp Summary' submenu
        //              <param name="trc">active trace</param>
        //              <param name="data">Data key to which binary key is added</param>
        protected void AddDataNamesACP(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            int numTraces = (int)_dataDictionary[NameStringTrace.NumTraces];
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subranges = DataNameSubmenu(data, "_acp", res);
            subranges.HelpContext = 30234;

            // The summary names are generated per trace, for example "Acp Summary Trc1" up to "Acp
            // Summary TrcN". If NumTraces is 0 the submenu gets no entries.
            string[] names = new string[numTraces];
            int[] ids = new int[numTraces];
            for (int i = 0; i < numTraces; i++)
            {
                names[i] = "Acp Summary Trc" + (i + 1);
                // Help IDs are allocated one per trace from a fixed base. With 6 traces, ACP uses
                // 25911 to 25916 and OBW starts at 25917, so the two ranges stay apart only while
                // NumTraces is 6 or less.
                ids[i] = 25911 + i;
            }

            AddNames(names, ids, subranges, res);

        }

        // Adds data in 'Obw Summary' submenu
        //              <param name="trc">active trace</param>
        //              <param name="data">Data key to which binary key is added</param>
        protected void AddDataNamesOBW(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            int numTraces = (int)_dataDictionary[NameStringTrace.NumTraces];
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subranges = DataNameSubmenu(data, "_obw", res);
            subranges.HelpContext = 30235;

            string[] names = new string[numTraces];
            int[] ids = new int[numTraces];
            for (int i = 0; i < numTraces; i++)
            {
                names[i] = "Obw Summary Trc" + (i + 1);
                ids[i] = 25917 + i;
            }

            AddNames(names, ids, subranges, res);
        }

        // Adds data in 'Register ...' submenu
        //              <param name="trc">active trace</param>
        //              <param name="data">Data key to which binary key is added</param>
        protected void AddDataNamesRegister(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager res = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subranges = RegisterNameSubmenu(data, "_register", res);
            subranges.HelpContext = 25923;

            string[] names = new string[] { "D1", "D2", "D3", "D4", "D5", "D6" };
            int[] ids = new int[] { 25924, 25925, 25926, 25927, 25928, 25929 };

            AddNames(names, ids, subranges, res);
        }

        // Adds NoData data to 'Data' key
        //              <param name="trc">active trace</param>
        //              <param name="data">Data key to which binary key is added</param>
        protected void AddDataNamesNoData(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            // The no-data choice is added directly to the top-level Data key, not to a submenu.
            // Its name comes from the active trace, so trc must not be null here.
            string[] names = new string[] { trc.DataNameNoData };
            int[] ids = new int[] { 30236 };
            AddNames(names, ids, data, ResourceMgr);
        }

        // Utility methods for AddDataNames*()

        // Adds keys for the names that do not includ help context ID
        //              <param name="names">Names of data shown in the keys</param>
        //              <param name="data">Target data key to which the names are added</param>
        //              <param name="res">ResourceManager</param>
        protected void AddNames(string[] names, IOneOfNMenuSoftKeyInfo data, ResourceManager res)
        {
            // A help ID of -1 marks a key with no help context of its own.
            int[] helpIds = new int[names.Length];
            for (int i = 0; i < helpIds.Length; i++)
                helpIds[i] = -1;

            AddNames(names, helpIds, data, res);
        }

        // Add keys for the name which include help context
        //              <param name="names">Names of data shown in the keys</param>
        //              <param name="helpIds">IDs correspondin to each key</param>
        //              <param name="data">Target data key to which the names are added</param>
        //              <param name="res">ResourceManager</param>
        protected void AddNames(string[] names, int[] helpIds, IOneOfNMenuSoftKeyInfo data, ResourceManager res)
        {
            for (int i = 0; i < names.Length; i++)
            {
                // An empty name adds a blank key, which keeps the later keys in their menu
                // positions.
                if (names[i] == "")
                {
                    data.Add(SoftKeyInfo.BlankKeyInfo);
                }
                else
                {
                    // Resource keys replace spaces and slashes with underscores, so "Main Time1"
                    // looks up "Main_Time1". If there is no resource, the raw name becomes the
                    // label.
                    string keyLabel = ResString(res, ValidResourceKey(names[i]));
                    if (keyLabel == null)
                        keyLabel = names[i];

                    // The raw name, not the localized label, is the key's value, so the bound
                    // parameter always holds the untranslated data name.
                    data.Add(names[i], keyLabel, helpIds[i]);
                }
            }

            // A single name is stored as a plain string rather than a one-element array, so
            // consumers of ButtonData have to handle both shapes.
            if (names.Length == 1)
                data.ButtonData = names[0];
            else
                data.ButtonData = names;
        }

        // Generate a SoftKeyInfo which launches a submenu containing list of data names
        //              It returnes a resulting SoftKeyInfo and also added it to parent.
        //              <param name="parent">parent key of the result sub menu key</param>
        //              <param name="name">name assigned to this new submenu  
        //              <param name="res">ResourceManager</param>
        // <returns>one of n key info instance</returns>
        protected IOneOfNMenuSoftKeyInfo DataNameSubmenu(IOneOfNMenuSoftKeyInfo parent, string name, ResourceManager res)
        {
            IOneOfNMenuSoftKeyInfo subranges = null;
            subranges = SoftKeyInfoFactory.CreateInstance(subranges);

            subranges.Name = name;
            subranges.BranchContext = new SoftPanelActivationInfo(typeof(DataNameOneOfNMenuPanelInfo), new object[] { subranges, res });
            subranges.ButtonStyle = OneOfNBranchStyle.Menu1of1;
            subranges.LabelText1 = ResString(res, name + "_LabelText1");
            // Each submenu shares the parent's Param, so a choice made inside any submenu writes
            // to the same data-name parameter as the top-level Data key.
            subranges.Param = parent.Param;
            // The submenu inherits the parent's help context by default, and callers overwrite it
            // right after creation.
            subranges.HelpContext = parent.HelpContext;

            parent.Add(subranges);
            return subranges;
        }

        protected IOneOfNMenuSoftKeyInfo RegisterNameSubmenu(IOneOfNMenuSoftKeyInfo parent, string name, ResourceManager res)
        {
            IOneOfNMenuSoftKeyInfo soft = DataNameSubmenu(parent, name, res);
            // This replaces the branch context that DataNameSubmenu set. Register submenus open a
            // register-specific panel that also receives this.Measurement.
            soft.BranchContext = new SoftPanelActivationInfo(typeof(RegisterNameOneOfNMenuPanelInfo), new object[] { soft, res, this.Measurement});
            return soft;
        }

        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(TraceDetectorPanel));
            }
        }
        protected string ValidResourceKey(string name)
        {
            // Only ' ' and '/' are mapped. Other characters pass into the resource key unchanged.
            return name.Replace(' ', '_').Replace('/', '_');
        }

        private void BindParameters()
        {
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            UnbindParameters();
        }

        private void UnbindParameters()
        {
        }

        // Event handlers

        // Watch for active trace change
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);

            int i = ActiveTrcInx;
            string formatString;
            ResourceManager res = ResourceMgr;

            formatString = ResString(res, "_trace_ReadBack1");
            // The readback template is filled with the active trace index, for example "Trace 2"
            // when ActiveTrcInx is 2.
            _trace.Readback1 = string.Format(formatString, i);

            UpdateDataKey();
            // The format key binds to the Y-coordinate state of the newly active trace, so a
            // format choice applies only to that trace.
            _format.Param = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YCoordinate, i);

            // Watch for changes in this new trace
            UnbindParameters();
            // _lastTrc is updated before UpdateSupplementals runs, because the ACP and OBW
            // readbacks index their arrays with it. The unbind and bind calls on either side keep
            // the watched parameters tied to the new trace.
            _lastTrc = ActiveTrcInx;
            BindParameters();

            // dynamically update Binary indicators in this panel
            UpdateSupplementals(null, null);
        }

        protected virtual void UpdateDataKey()
        {
            int i = ActiveTrcInx;
            _data.Param = TrcKey(NameStringTrace.DataName, i);
        }

        // Watch Trace Indicator for clicking
        private void OnTrcIndClick(object sender, EventArgs e)
        {
            ITraceView trace = ActiveTrc;
            if (trace != null)
                trace.DisplayIndicatorReason();
        }

        // UpdateSupplementals - updates the supplemental lines of selected branch keys on this trace panel
        //              <param name="sender">Argument not used</param>
        //              <param name="e">Argument not used</param>
        private void UpdateSupplementals(object sender, EventArgs e)
        {
            _acpSetup.SupplementalText = string.Format("[{0}]", AcpOnOff);

            // The OBW key shows the measured power only while OBW is visible, for example "[On,
            // 99.0 %]". When OBW is off it shows just the state.
            if (!ObwState)
                _obwSetup.SupplementalText = string.Format("[{0}]", ObwOnOff);
            else
            {
                _obwSetup.SupplementalText = string.Format("[{0}, {1}]", ObwOnOff, ObwPower);
            }
        }
        /// <summary>
        /// Returns the String "ON"(active ) or "OFF" for the Acp key.
        /// </summary>
        private string AcpOnOff
        {
            get
            {
                ResourceManager res = ResourceMgr;
                // _lastTrc is 1-based, so trace 1 reads element 0. This getter is only valid after
                // OnActiveTraceChanged has set _lastTrc to a trace number of 1 or more.
                IBooleanParameter acpVisibleParam = _dataDictionary[NameStringAcp.AcpVisibleArray[_lastTrc - 1]] as IBooleanParameter;
                if (acpVisibleParam.Value == true)
                    return ResString(res, "_acpOn_LeftLabel");
                else
                    return ResString(res, "_acpOn_RightLabel");


            }
        }
        /// <summary>
        /// Returns whether OBW is visible for the current trace.
        /// </summary>
        private bool ObwState
        {
            get
            {
                // This uses the same 1-based to 0-based mapping as AcpOnOff. For example, with
                // trace 3 active it reads ObwVisibleArray[2].
                IBooleanParameter obwVisibleParam = _dataDictionary[NameStringMeas.ObwVisibleArray[_lastTrc - 1]] as IBooleanParameter;
                return obwVisibleParam.Value;
            }
        }

         private string ObwOnOff
        {
            get
            {
                ResourceManager res = ResourceMgr;
                if (ObwState)
                    return ResString(res, "_pctPower_BinaryLeftText");
                else
                    return ResString(res, "_pctPower_BinaryRightText");
            }
        }

        private string ObwPower
          {     
               get{
                      // KeyArray picks the per-trace ObwPower entry with the same 0-based index
                      // used for the visibility arrays.
                      IDoubleParameter obwPower = _dataDictionary[MeasUtil.KeyArray(NameStringTrace.ObwPower  , _lastTrc - 1)] as IDoubleParameter;
                      return obwPower.FormattedValue;
               }
          }

    }

    /// <summary>
    /// Soft Panel for selecting 1 of N traces
    /// </summary>
    internal class OneOfNTraceSelectPanel : TraceSelectPanelBase
    {
        public OneOfNTraceSelectPanel(IDataDictionary data) :
            base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            HelpContext = 25779; // data_display.htm
            CreateTraceKeys(typeof(OneOfNSelectionSoftKeyInfo));

            // The keys are copied into a selection array so they can be grouped as one list bound
            // to Param. Clicking a key then writes its ButtonData to the active trace parameter.
            IOneOfNSelectionInfo[] items= new IOneOfNSelectionInfo[_traces.Length];

            for (int i = 0; i < _traces.Length; ++i)
            {
                items[i] = _traces[i];
            }

            OneOfNInfoList list = new OneOfNInfoList(items);
            list.BindParameter = Param;
            OneOfNInfoListCollection.Add(list);
        }

        protected override string KeyLabelTemplate
        {
            get { return Resources(this.GetType()).GetString("_traces_LabelText1"); }
        }

        protected virtual IParameter Param 
        {
            get { return _dataDictionary[NameStringTraces.ActiveTrace] as IParameter; }
        }
        protected override void OnButtonClick(object sender, EventArgs e)
        {
            // The selection itself is applied through the bound list, so a click only needs to
            // return to the previous panel.
            Previous();
        }
    }

    /// <summary>
    /// Soft Panel for with multiple OneOfN Traces
    /// </summary>
    internal abstract class TraceSelectPanelBase : TraceDependentPanel
    {
        /// <summary>
        /// IImmediateActionSoftKeyInfo[] _traces - OneOfN soft keys for application on trace panel
        ///</summary>
        protected IImmediateActionSoftKeyInfo[] _traces;

        // caches the current TraceViewList.
        private ITraceViewList CachedTraces;

        public TraceSelectPanelBase(IDataDictionary data) :
            base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            // The key count follows NumTraces at initialization time, so a change in the trace
            // count needs the panel to be initialized again.
            int numTraces = (int)_dataDictionary[NameStringTrace.NumTraces];

            _traces = new IImmediateActionSoftKeyInfo[numTraces];

            CachedTraces = Traces;
        }

        protected virtual void CreateTraceKeys(Type keyType)
        {
            string labelTemplate = KeyLabelTemplate;

            for (int i = 0; i < _traces.Length; ++i)
            {
                // keyType has to be a type with a parameterless constructor that implements
                // IImmediateActionSoftKeyInfo. Otherwise the as cast yields null and the next line
                // fails.
                _traces[i] = Activator.CreateInstance(keyType) as IImmediateActionSoftKeyInfo;
                _traces[i].Name = string.Format("_traces[{0}]", i);
                _traces[i].LabelText1 = string.Format(labelTemplate, i + 1);
                // ButtonData is the 1-based trace number, matching the ActiveTrace parameter. The
                // label template is filled the same way, for example "{0}" becomes "1" for the
                // first key.
                _traces[i].ButtonData = i + 1;
                _traces[i].Click += new EventHandler(OnButtonClick);
                _traces[i].HelpContext = -1;

                Add(_traces[i]);
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // At disconnect the live trace list may already be gone, so the list cached at
            // initialization is used instead.
            if (Traces != null)
            {
                // causes no trace to be drawn, overriding the picket fence.
                Traces.DrawTraceNumber = -1;
            }
            else if (CachedTraces != null)
            {
                CachedTraces.DrawTraceNumber = -1;
            }
        }

        protected abstract string KeyLabelTemplate { get; }

        /// <summary>
        /// Watch for active trace changes
        /// </summary>
        /// <param name="sender">Active trace parameter</param>
        /// <param name="e">Argument not used</param>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            IIntParameter activeTrc = sender as Keysight.SA.Data.IIntParameter;
            // The active trace parameter is 1-based, while DrawTraceNumber is 0-based. For
            // example, trace 1 draws trace index 0.
            int trcNum = activeTrc.Value - 1;
            Traces.DrawTraceNumber = trcNum;
        }

        protected abstract void OnButtonClick(object sender, EventArgs e);
    }

    /// <summary>
    /// soft panel with Trigger panels
    /// </summary>
    internal class TriggerPanel : TriggerPanelBase
    {
        private IOneOfNSelectionSoftKeyInfo _freeRun;
        private IOneOfNSelectionBranchSoftKeyInfo _video;
        private IOneOfNSelectionBranchSoftKeyInfo _ext1;
        private IRotarySoftKeyInfo _trigDispLine;

        public TriggerPanel(IDataDictionary data) :
            base(data)
        {
        }

        #region InitializePanel()

        
        //  Initializes the softkeys for the panel
      
        protected override void InitializePanel()
        {
                base.InitializePanel();

            ResourceManager res = ResourceMgr;
            this.HelpContext = 25897; // in trigger_menu.htm

            OneOfNInfoList list = new OneOfNInfoList();
            // The trigger keys form one group bound to TriggerType. Each key's ButtonData is the
            // TriggerStyle value written when that key is chosen.
            list.BindParameter = _dataDictionary[NameStringMeas.TriggerType] as IEnumParameter;

            _freeRun.ButtonStyle = ImmediateActionStyle.Native;
            _freeRun.ButtonData = TriggerStyle.FreeRun;
            _freeRun.HelpContext = 25829;
            Add(_freeRun);

            _video.ButtonStyle = BranchStyle.Binary;
            _video.ButtonData = TriggerStyle.Video;
            _video.BranchContext = new SoftPanelActivationInfo(typeof(VideoTriggerPanel));
            _video.HelpContext = 25830;
            Add(_video);

            _ext1.ButtonStyle = BranchStyle.Native;
            _ext1.ButtonData = TriggerStyle.Ext1;
            _ext1.BranchContext = new SoftPanelActivationInfo(typeof(ExtTriggerPanel));
            _ext1.HelpContext = 25836;
            Add(_ext1);

            list.AddRange(new ISoftKeyInfo[] { _freeRun, _video, _ext1 });
            OneOfNInfoListCollection.Add(list);

            _trigDispLine.ButtonStyle = RotaryStyle.NativeLeftDark;
            // The reference-line toggle is pinned to position 6, below the three trigger choices.
            _trigDispLine.Position = 6;
            _trigDispLine.AddElement(ResString(res, "_trigDispLine_LeftLabel"), ResString(res, "_trigDispLine_RightLabel"));
            // Left and right labels map to the true and false states of TriggerRefLine.
            _trigDispLine.SelectedBooleanParameter = _dataDictionary[NameStringNewMeas.TriggerRefLine] as IBooleanParameter;
            _trigDispLine.HelpContext = 25827;
            Add(_trigDispLine);
        }
        #endregion
    }

    internal abstract class TriggerPanelBase : VsaPanelBase
    {
        public TriggerPanelBase(IDataDictionary data)
            : base(data)
        {
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                // The handler reads the sender's Value directly, so this parameter has to exist in
                // the dictionary whenever the panel connects.
                IBooleanParameter playbackOn = _dataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
                playbackOn.AfterValueChanged += new EventHandler(OnDataSourceChanged);
                // This is called once on connect so that a panel opened while playback is already
                // on (or off) switches to the matching trigger panel at once, without waiting for
                // a change.
                OnDataSourceChanged(playbackOn, null);
            }
        }

        protected override void DisconnectEvents()
        {
		    base.DisconnectEvents();

            // The same lookup as in ConnectEvents, so the -= removes the handler that was added
            // there. A new delegate for the same method matches the old one on removal.
            if (_dataDictionary != null)
            {
                IBooleanParameter playbackOn = _dataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
                if (playbackOn != null)
                    playbackOn.AfterValueChanged -= new EventHandler(OnDataSourceChanged);
            }
        }

        private void OnDataSourceChanged(object sender, EventArgs args)
        {
            IBooleanParameter playbackOn = sender as IBooleanParameter;
            // The exact type comparison means only a TriggerPanel switches to the playback panel
            // and only a PlaybackTriggerPanel switches back. Subclasses of either never swap, so a
            // derived panel stays shown whatever the playback state.
            if (playbackOn.Value && (this.GetType() == typeof(TriggerPanel)))
            {
                SoftPanel softPanel = this.SoftPanel;
                if (softPanel != null)
                {
                    SoftPanelContainer container = softPanel.ParentControl as SoftPanelContainer;
                    if (container != null)
                    {
                        // Previous() runs before SetContext so the replacement panel takes this
                        // panel's place rather than stacking on top of it. Going back from the new
                        // panel then skips the one that was swapped out.
                        container.Previous();
                        container.SetContext(new SoftPanelActivationInfo(typeof(PlaybackTriggerPanel)));
                    }
                }
            }
            else if ((!playbackOn.Value) && (this.GetType() == typeof(PlaybackTriggerPanel)))
            {
                SoftPanel softPanel = this.SoftPanel;
                if (softPanel != null)
                {
                    SoftPanelContainer container = softPanel.ParentControl as SoftPanelContainer;
                    if (container != null)
                    {
                        container.Previous();
                        container.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanel)));
                    }
                }
            }
        }
    }
}
