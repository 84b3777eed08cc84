/*
 * Builds the per-trace soft-key panel: trace selection, a data-name menu with ACP, OBW and
 * register submenus, a display-format menu, and branches to demod, copy-to-register, phase, ACP
 * and OBW setup, plus a trace-indicator action. When the active trace changes, the panel repoints
 * the data and format keys at that trace's parameters. It also moves its change listeners from the
 * previous trace's ACP/OBW parameters to the new trace's and redraws the ACP/OBW supplemental
 * texts. Data-name labels are looked up in resources, with the raw name used when no string is
 * found. The companion menu panels bind their one-of-N selection to the active trace's data name
 * or Y coordinate, and the register variant also marks each register key as empty, invalid or
 * holding data.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA;
using System.Resources;

namespace Agilent.SA.UI.VSA.Common
{
	public class TraceDetectorPanel : TraceDependentPanel
	{
		private IOneOfNBranchSoftKeyInfo	_trace;
		private IOneOfNMenuSoftKeyInfo		_data;
		private IOneOfNMenuSoftKeyInfo		_format;
		private IBranchSoftKeyInfo			_demod;
		private IBranchSoftKeyInfo			_copyReg;
		private IBranchSoftKeyInfo			_phase;
		private IBranchSoftKeyInfo			_acpSetup;
		private IBranchSoftKeyInfo			_obwSetup;
		private IImmediateActionSoftKeyInfo _trcInd;

		/// <summary>
		/// 1-based index of the trace whose ACP/OBW parameters currently carry UpdateSupplementals;
		/// it is -1 until the first active-trace change. Accessors subtract 1 to index the
		/// per-trace arrays, so trace 3 uses entry 2.
		/// </summary>
		private int							_lastTrc = -1;

		public TraceDetectorPanel(IDataDictionary data)
			: base(data)
		{}

		protected override void InitializePanel() 
		{
			base.InitializePanel();

			ResourceManager res = ResourceMgr;

			HelpContext = 25893;
			// The trace key sits at position 0 on every page and branches to the trace selection
			// panel.
			_trace.ButtonStyle = OneOfNBranchStyle.OneOfNBranch;
			_trace.Position = 0;
			_trace.InAllPages = true;
			_trace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNTraceSelectPanel));
			Add(_trace);

			// Param must be set before AddDataNames, because DataNameSubmenu copies the parent's
			// Param into each submenu it creates.
			_data.BranchContext = new SoftPanelActivationInfo(DataNamePanelType, _data, res);
			_data.ButtonStyle = OneOfNBranchStyle.OneOfNBranch;
			_data.Param = TrcKey(NameStringTrace.DataName);

			AddDataNames(_data);

			// This is set after the submenus exist; each submenu sets its own HelpContext after
			// copying the parent's, so this value is the one the data key itself uses.
			_data.HelpContext = 25798;
			Add(_data);

			_format.BranchContext = new SoftPanelActivationInfo(typeof(FormatOneOfNMenuPanelInfo), _format, res);
			_format.ButtonStyle = OneOfNBranchStyle.OneOfNBranch;
			// Each entry pairs a YCoordinateType value with a resource label; LinMag, Real, Imag
			// and LogMagLin also get a supplemental line.
			_format.Add(YCoordinateType.LogMag,  	   ResString(res, "LogMag_LabelText1"));
			_format.Add(YCoordinateType.LinMag,  	   ResString(res, "LinMag_LabelText1"), ResString(res, "LinMag_Supplemental"));
			_format.Add(YCoordinateType.Real,    	   ResString(res, "Real_LabelText1"), ResString(res, "Real_Supplemental"));
			_format.Add(YCoordinateType.Imag,    	   ResString(res, "Imag_LabelText1"), ResString(res, "Imag_Supplemental"));
			_format.Add(YCoordinateType.IQ,		  	   ResString(res, "IQ_LabelText1"));
			_format.Add(YCoordinateType.Constellation, ResString(res, "Const_LabelText1"));
			_format.Add(YCoordinateType.WrapPhase,     ResString(res, "WrapPhase_LabelText1"));
			_format.Add(YCoordinateType.Phase,   	   ResString(res, "UnwrapPhase_LabelText1"));
			_format.Add(YCoordinateType.EyeDiagram,    ResString(res, "EyeI_LabelText1"));
			_format.Add(YCoordinateType.EyeQuad,       ResString(res, "EyeQ_LabelText1"));
			_format.Add(YCoordinateType.Trellis, 	   ResString(res, "Trellis_LabelText1"));
			_format.Add(YCoordinateType.GroupDelay,    ResString(res, "GroupDelay_LabelText1"));
			_format.Add(YCoordinateType.LogMagLin,     ResString(res, "LogMagLin_LabelText1"), ResString(res, "LogMagLin_Supplemental"));

			_format.HelpContext = 25713;
			Add(_format);

			_demod.ButtonStyle = BranchStyle.Branch;
			_demod.BranchContext = new SoftPanelActivationInfo(typeof(DemodTraceSetupPanel));
			Add(_demod);

			AddBlankKey();

			_copyReg.ButtonStyle = BranchStyle.Branch;
			_copyReg.BranchContext = new SoftPanelActivationInfo(typeof(CopyToRegPanel));
			_copyReg.HelpContext = 25806;
			Add(_copyReg);

			AddPageBreak();

			_phase.ButtonStyle = BranchStyle.Branch;
			_phase.BranchContext = new SoftPanelActivationInfo(typeof(PhaseDelayPanel));
			Add(_phase);

			AddBlankKey();

			// The ACP and OBW setup keys have no static supplemental text; UpdateSupplementals
			// fills it in for the active trace.
			_acpSetup.ButtonStyle = BranchStyle.BridgeBranch;
			_acpSetup.BranchContext = new SoftPanelActivationInfo(typeof(AcpSetupPanel));
			Add(_acpSetup);

			_obwSetup.ButtonStyle = BranchStyle.BridgeBranch;
			_obwSetup.BranchContext = new SoftPanelActivationInfo(typeof(ObwSetupPanel));
			Add(_obwSetup);

			_trcInd.ButtonStyle = ImmediateActionStyle.Immediate;
			_trcInd.Click = OnTrcIndClick;
			_trcInd.HelpContext = 25896;
			Add(_trcInd);
		}

		/// <summary>
		/// Derived panels can override this to change the panel that _data branches to; the
		/// submenus still use DataNameOneOfNMenuPanelInfo.
		/// </summary>
		protected virtual Type DataNamePanelType 
		{
			get { return typeof(DataNameOneOfNMenuPanelInfo); }
		}

		
		/// <summary>
		/// Menu order follows call order: the ACP, OBW and register submenus, then one direct
		/// no-data entry.
		/// </summary>
		protected virtual void AddDataNames(IOneOfNMenuSoftKeyInfo data)
		{
			ITraceView trc = ActiveTrc;
			AddDataNamesACP			(trc, data);
			AddDataNamesOBW			(trc, data);
			AddDataNamesRegister	(trc, data);
			AddDataNamesNoData		(trc, data);
		}

		/// <summary>
		/// Convenience overload that applies a fixed submenu help context.
		/// </summary>
		protected virtual void AddDataNamesChannel(ITraceView trc, IOneOfNMenuSoftKeyInfo data) 
		{
			var helpCtx = 23232;

			AddDataNamesChannel(trc, data, helpCtx);
		}

		protected virtual void AddDataNamesChannel(ITraceView trc, IOneOfNMenuSoftKeyInfo data, int helpCtx) 
		{
			ResourceManager    res			= ResourceMgr;
			IOneOfNMenuSoftKeyInfo	submenu	= DataNameSubmenu(data, "_channel", res);

			submenu.HelpContext = helpCtx;
			if (InputPort == SignalInput.Iq)
			{
				string[] names = {
					"Spectrum1",
					"Inst Spec1",
					"Main Time1",
					"Gate Time1", 
					"Inst Main Time1", 
					"Raw Main Time I1", 
					"Raw Main Time Q1",
					"PSD1",
					"Auto Correl1"
				};
				int[] helpIds = {
					25900,
					25901,
					25902,
					25904,
					25903,
					25905,
					25905,
					25906,
					25910,
				};
				AddNames(names, helpIds, submenu, res);
			}
			else
			{
				string[] names = {
					"Spectrum1",
					"Inst Spec1",
					"Main Time1",
					"Gate Time1", 
					"Inst Main Time1", "Raw Main Time1", 
					"PSD1",
					"Auto Correl1"
				};
				int[] helpIds = {
					25900,
					25901,
					25902,
					25904,
					25903,
					25905,
					25906,
					25910,
				};
				AddNames(names, helpIds, submenu, res);
			}
		}

		protected SignalInput InputPort
		{
			get
			{
				// If the "Input Port" entry is missing or is not an IEnumParameter, the property
				// falls back to Channel1.
				var sw = _dataDictionary["Input Port"] as IEnumParameter;
				return sw == null ? SignalInput.Channel1 : (SignalInput)(sw.Value);
			}
		}

		protected virtual void AddDataNamesStatistical(ITraceView trc, IOneOfNMenuSoftKeyInfo data) 
		{
			ResourceManager    res			= ResourceMgr;
			IOneOfNMenuSoftKeyInfo	submenu	= DataNameSubmenu(data, "_statistical", res);

			submenu.HelpContext = 30229;
			string[] names = {
				"CCDF1",
				"CDF1",
				"PDF1"
			};
			int[] helpIds = {
				25907,
				25908,
				25909,
			};
			AddNames(names, helpIds, submenu, res);
		}

		protected void AddDataNamesACP(ITraceView trc, IOneOfNMenuSoftKeyInfo data) 
		{
			// Builds one entry per trace. For example, with 4 traces the names run from "Acp
			// Summary Trc1" to "Acp Summary Trc4" and the help ids from 25911 to 25914.
			int nTrc = (int)_dataDictionary[NameStringTrace.NumTraces];

			ResourceManager    res			= ResourceMgr;
			IOneOfNMenuSoftKeyInfo	submenu	= DataNameSubmenu(data, "_acp", res);

			submenu.HelpContext = 30234;
			string[] names	 = new string[nTrc];
			int[]	 helpIds = new int[nTrc];
			for (int trcIndex = 0; trcIndex < nTrc; trcIndex ++) 
			{
				names	 [trcIndex] = "Acp Summary Trc" + (trcIndex + 1);
				helpIds[trcIndex] = 25911 + trcIndex;
			}
			AddNames(names, helpIds, submenu, res);
		}

		protected void AddDataNamesOBW(ITraceView trc, IOneOfNMenuSoftKeyInfo data) 
		{
			// Same per-trace pattern as ACP, with help ids starting at 25917.
			int nTrc = (int)_dataDictionary[NameStringTrace.NumTraces];

			ResourceManager    res			= ResourceMgr;
			IOneOfNMenuSoftKeyInfo	submenu	= DataNameSubmenu(data, "_obw", res);

			submenu.HelpContext = 30235;
			string[] names	 = new string[nTrc];
			int[]	 helpIds = new int[nTrc];
			for (int trcIndex = 0; trcIndex < nTrc; trcIndex ++) 
			{
				names	 [trcIndex] = "Obw Summary Trc" + (trcIndex + 1);
				helpIds[trcIndex] = 25917 + trcIndex;
			}
			AddNames(names, helpIds, submenu, res);
		}

		protected void AddDataNamesRegister(ITraceView trc, IOneOfNMenuSoftKeyInfo data) 
		{
			ResourceManager    res			= ResourceMgr;
			// Uses RegisterNameSubmenu so the register menu panel also receives the measurement,
			// which it needs to read register state.
			IOneOfNMenuSoftKeyInfo	submenu	= RegisterNameSubmenu(data, "_register", res);

			submenu.HelpContext = 25923;
			string[] names = {
				"D1",
				"D2",
				"D3",
				"D4",
				"D5",
				"D6"
			};
			int[] helpIds = {
				25924,
				25925,
				25926,
				25927,
				25928,
				25929,
			};
			AddNames(names, helpIds, submenu, res);
		}

		protected void AddDataNamesNoData(ITraceView trc, IOneOfNMenuSoftKeyInfo data) 
		{
			// The no-data entry goes straight into the parent menu rather than a submenu, and its
			// name comes from the active trace.
			var names	= new string[]{ trc.DataNameNoData };
			var helpIds = new int[]   { 30236 };
			AddNames(names, helpIds, data, ResourceMgr);
		}
		
		protected void AddNames(string[] names, IOneOfNMenuSoftKeyInfo data, ResourceManager res) 
		{
			// Fills every help id with -1 so that callers with no help ids can reuse the main
			// overload.
			var def = new int[names.Length];
			for (var i = 0; i < def.Length; ++i) def[i] = -1;
			AddNames(names, def, data, res);
		}

		protected void AddNames(string[] names, int[] helpIds, IOneOfNMenuSoftKeyInfo data, ResourceManager res) 
		{
			for (int i = 0; i < names.Length; i++) 
			{
				// An empty name produces a blank key, and its help id is ignored.
				if (names[i] == "") 
				{
					data.Add(SoftKeyInfo.BlankKeyInfo);
				} 
				else 
				{
					// The resource key is the name with spaces and slashes replaced, e.g. "Auto
					// Correl1" becomes "Auto_Correl1"; when the lookup yields null, the raw name
					// is used as the label.
					string label = ResString(res, ValidResourceKey(names[i]));
					if (label == null) 
						label = names[i];
					data.Add(names[i], label, helpIds[i]);
				}
			}
			// A single-entry list stores ButtonData as a plain string, not an array. The no-data
			// call reaches this path.
			if (names.Length == 1) 
			{
				data.ButtonData = names[0];
			} 
			else 
			{
				data.ButtonData = names;
			}
		}

		protected IOneOfNMenuSoftKeyInfo DataNameSubmenu(IOneOfNMenuSoftKeyInfo parent, string name, ResourceManager res) 
		{
			IOneOfNMenuSoftKeyInfo submenu = null;
			submenu = SoftKeyInfoFactory.CreateInstance(submenu);
			submenu.Name			= name;
			submenu.BranchContext	= new SoftPanelActivationInfo(typeof(DataNameOneOfNMenuPanelInfo), submenu, res);
			submenu.ButtonStyle		= OneOfNBranchStyle.OneOfNBranch;
			// The label resource key is the submenu name plus "_LabelText1", e.g.
			// "_acp_LabelText1". The copied HelpContext is usually replaced by the caller.
			submenu.LabelText1		= ResString(res, name + "_LabelText1");
			submenu.Param			= parent.Param;
			submenu.HelpContext		= parent.HelpContext; 
			parent.Add(submenu);
			return submenu;
		}

		protected IOneOfNMenuSoftKeyInfo RegisterNameSubmenu(IOneOfNMenuSoftKeyInfo parent, string name, ResourceManager res) 
		{
			IOneOfNMenuSoftKeyInfo submenu		= DataNameSubmenu(parent, name, res);
			// This replaces the branch context DataNameSubmenu set. The measurement is passed as
			// an extra argument, which RegisterNameOneOfNMenuPanelInfo reads from args[2].
			submenu.BranchContext	= new SoftPanelActivationInfo(typeof(RegisterNameOneOfNMenuPanelInfo), submenu, res, Measurement);
			return submenu;
		}

		protected ResourceManager ResourceMgr 
		{
			// A new manager is created on each access. It is bound to this class's type, so
			// derived panels read the same resource set.
			get { return new ResourceManager(typeof(Agilent.SA.UI.VSA.Common.TraceDetectorPanel)); }
		}

		protected string ValidResourceKey(string name) 
		{
			// For example, "A/B C" becomes "A_B_C".
			return name.Replace(' ', '_').Replace('/', '_');
		}

		private void BindParameters()
		{
			// Attaches UpdateSupplementals to the three parameters of trace _lastTrc. It must
			// follow the assignment of _lastTrc and the unbinding of the previous trace, or
			// handlers would stack up.
			int           traceIndex = _lastTrc - 1;
			IBooleanParameter acpVisible = _dataDictionary[NameStringAcp.AcpVisibleArray[traceIndex]]	as IBooleanParameter;
			IBooleanParameter obwVisible = _dataDictionary[NameStringMeas.ObwVisibleArray[traceIndex]]	as IBooleanParameter;
			IDoubleParameter  obwPower   = _dataDictionary[MeasUtil.KeyArray(NameStringTrace.ObwPower, traceIndex)]	as IDoubleParameter;
			acpVisible.AfterValueChanged += UpdateSupplementals;
			obwVisible.AfterValueChanged += UpdateSupplementals;
			obwPower  .AfterValueChanged += UpdateSupplementals;
		}

		protected override void DisconnectEvents() 
		{
			base.DisconnectEvents();
			// Detaches the per-trace handlers when the panel disconnects, so parameters do not
			// keep calling into an inactive panel.
			UnbindParameters();
		}

		private void UnbindParameters()
		{
			// Skips detaching while no trace has been bound yet (_lastTrc is -1).
			if (_lastTrc > 0)
			{
				// The keys here must match BindParameters exactly, or -= would leave the old
				// handlers attached.
				int           traceIndex = _lastTrc - 1;
				IBooleanParameter acpVisible = _dataDictionary[NameStringAcp.AcpVisibleArray[traceIndex]]	as IBooleanParameter;
				IBooleanParameter obwVisible = _dataDictionary[NameStringMeas.ObwVisibleArray[traceIndex]]	as IBooleanParameter;
				IDoubleParameter  obwPower   = _dataDictionary[MeasUtil.KeyArray(NameStringTrace.ObwPower, traceIndex)]	as IDoubleParameter;
				if (acpVisible != null)
					acpVisible.AfterValueChanged -= UpdateSupplementals;
				if (obwVisible != null)
					obwVisible.AfterValueChanged -= UpdateSupplementals;
				if (obwPower != null)
					obwPower.AfterValueChanged -= UpdateSupplementals;
			}
		}

		protected override void OnActiveTraceChanged(object sender, EventArgs e) 
		{
			// The step order matters: the old trace is unbound while _lastTrc still names it, then
			// the new trace is bound. Finally, one explicit refresh runs, because the handlers
			// only fire on later value changes.
			base.OnActiveTraceChanged(sender, e);
			int index = ActiveTrcInx;
			var res = ResourceMgr;
			// The readback resource string is a format string that takes the 1-based trace index.
			_trace.Readback1 = string.Format(ResString(res, "_trace_ReadBack1"), index);
			_data.Param      = TrcKey(NameStringTrace.DataName, index);
			_format.Param    = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YCoordinate, index);
			UnbindParameters();
			this._lastTrc = ActiveTrcInx;
			BindParameters();
			UpdateSupplementals(null, null);
		}

		private void UpdateSupplementals(object sender, EventArgs e)
		{
			// ACP shows a single on/off label. OBW adds the formatted power only when its
			// visibility flag is true, e.g. "[label, power]".
			_acpSetup.SupplementalText = string.Format("[{0}]", AcpOnOff);
			if (ObwState)
				_obwSetup.SupplementalText = string.Format("[{0}, {1}]", ObwOnOff, ObwPower);
			else
				_obwSetup.SupplementalText = string.Format("[{0}]", ObwOnOff);
		}

		private string AcpOnOff
		{
			get
			{
				var    res        = ResourceMgr;
				IBooleanParameter acpVisible = _dataDictionary[NameStringAcp.AcpVisibleArray[_lastTrc - 1]]	as IBooleanParameter;
				// True maps to the left label and false to the right label.
				return acpVisible.Value ? ResString(res, "_acpOn_LeftLabel") : ResString(res, "_acpOn_RightLabel");
			}
		}

		private bool ObwState
		{
			get
			{
				IBooleanParameter obwVisible = _dataDictionary[NameStringMeas.ObwVisibleArray[_lastTrc - 1]]	as IBooleanParameter;
				return obwVisible.Value;
			}
		}

		private string ObwOnOff
		{
			get
			{
				var    res        = ResourceMgr;
				// The OBW on/off text follows the same visibility flag that UpdateSupplementals
				// tests.
				return ObwState ? ResString(res, "_pctPower_BinaryLeftText") : ResString(res, "_pctPower_BinaryRightText");
			}
		}

		private string ObwPower
		{
			get
			{
				IDoubleParameter  obwPower   = _dataDictionary[MeasUtil.KeyArray(NameStringTrace.ObwPower, _lastTrc - 1)]	as IDoubleParameter;
				return obwPower.FormattedValue;
			}
		}

		private void OnTrcIndClick(object sender, EventArgs e)
		{
			ITraceView trc = ActiveTrc;
			// With no active trace, the click does nothing.
			if (trc != null)
				trc.DisplayIndicatorReason();    
		}
	}

	public class DataNameOneOfNMenuPanelInfo : TraceDependentOneOfNMenuPanelInfo 
	{
		public DataNameOneOfNMenuPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{}
		
		protected override Keysight.SA.Data.IParameter OneOfNParameter
		{
			// The selection is bound to the data-name parameter of whichever trace is active when
			// the menu is read.
			get { return _dataDictionary.SafeGet<IParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, ActiveTrcInx, "")); }
		}
		
	}

	public class RegisterNameOneOfNMenuPanelInfo : DataNameOneOfNMenuPanelInfo 
	{
		VsaMeasurementBase _meas;

		public RegisterNameOneOfNMenuPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The measurement is taken from the third activation argument, which
			// RegisterNameSubmenu supplies.
			_meas = args[2] as VsaMeasurementBase; 
		}

		protected override void ConnectEvents()
		{ 
			base.ConnectEvents();
			// After subscribing, the method refreshes every key once by passing -1.
			_meas.DataRegisters.OnChange += OnRegisterChange;
			OnRegisterChange(-1);
		}

		protected override void DisconnectEvents()
		{ 
			base.DisconnectEvents();
			_meas.DataRegisters.OnChange -= OnRegisterChange;
		}

		private void OnRegisterChange(int index0)
		{
			// A negative index refreshes all entries, from 0 to InfoList.Count - 1; otherwise only
			// that entry is refreshed, e.g. 2 refreshes only i = 2. InfoList entry i is paired
			// with register i.
			int first = (index0 < 0) ? 0                        : index0;
			int end   = (index0 < 0) ? this.InfoList.Count : (index0 + 1);
			for (int i = first; i < end; ++i)
			{
				IOneOfNSelectionSoftKeyInfo keyInfo = InfoList[i] as IOneOfNSelectionSoftKeyInfo;
				EventHandler emptyClick   = OnRegisterEmptyClick;
				EventHandler invalidClick = OnRegisterInvalidClick;
				// An empty register's key is shown as informational and disabled. Clicking it
				// while disabled posts the empty-register advisory.
				if (_meas.DataRegisters[i].IsEmpty)
				{
					keyInfo.ButtonStyle = ImmediateActionStyle.Informational;
					keyInfo.SupplementalText = _res.GetString("EmptyRegister");
					keyInfo.UserEnabled = true;
					keyInfo.Enabled = false;
					keyInfo.DisabledClick = emptyClick;
				}
				else if (!IsRegisterValid(_meas.DataRegisters[i]))
				{
					keyInfo.ButtonStyle = ImmediateActionStyle.Informational;
					keyInfo.SupplementalText = _res.GetString("InvalidRegister");
					keyInfo.UserEnabled = true;
					keyInfo.Enabled = false;
					keyInfo.DisabledClick = invalidClick;
				}
				else
				{
					// A usable register shows its measure time across two supplemental lines: the
					// resource prefix plus the date, then the time followed by "]".
					DateTime time = _meas.DataRegisters[i].MeasureTime;
					keyInfo.ButtonStyle = ImmediateActionStyle.SummaryData;
					keyInfo.SupplementalText = _res.GetString("LastRegister") + time.ToShortDateString();
					keyInfo.SupplementalText2 = time.ToShortTimeString() + "]";
					keyInfo.UserEnabled = false;
					keyInfo.Enabled = true;
				}
			}
		}

		/// <summary>
		/// The base accepts every non-empty register; derived panels can override this to reject
		/// some.
		/// </summary>
		protected virtual bool IsRegisterValid(DataRegister dataRegister)
		{
			return true;
		}

		private void OnRegisterEmptyClick(object sender, EventArgs e)
		{
			IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
			// With no message service available, the click is ignored.
			if (ms != null)
				ms.PostAdvisoryMsg(_res, "EmptyRegisterWarning"); 
		}
		private void OnRegisterInvalidClick(object sender, EventArgs e)
		{
			IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
			if (ms != null)
				ms.PostAdvisoryMsg(_res, "InvalidRegisterWarning"); 
		}
	}

	class FormatOneOfNMenuPanelInfo : TraceDependentOneOfNMenuPanelInfo 
	{
		public FormatOneOfNMenuPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{}
		
		protected override Keysight.SA.Data.IParameter OneOfNParameter
		{
			// The format menu is bound to the Y-coordinate state of the trace that is active when
			// the menu is read.
			get { return MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YCoordinate, ActiveTrcInx); }
		}
    }
}
