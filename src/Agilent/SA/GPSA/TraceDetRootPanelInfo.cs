/*
 * Builds and maintains a multi-page soft-key panel for choosing the selected trace, its trace
 * type, view state and detector, and for clearing, presetting, doing math on, copying and
 * normalizing traces. A constructor gathers the parameter groups and instrument flags, then Init
 * fetches shared parameters, creates the keys page by page and installs an activation delegate
 * that re-runs every update routine. While connected, change events on the selected trace, the
 * per-trace type, update and display parameters, normalize, math and SigID settings drive private
 * updaters that rewrite key highlight, readback and Enabled state. Most updaters read the selected
 * trace through its one-based SelectedTrace value converted to a zero-based index. The
 * detector-auto subscription is moved whenever that selection changes.
 */
#pragma warning disable 108
#pragma warning disable 114
using System;

namespace Agilent.SA.GPSA {
using Resin = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Collections;
using Agilent.SA.Vsa;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI.Scpi;


	public class TraceDetRootPanelInfo : SoftPanelInfo {
		#region attributes
		#region Protected Attributes
		/// <summary>
		/// Parameter groups keyed by name; the constructors pull "UserTraceGroup" and
		/// "DetectorGroup" from it, and it is passed on to most branch panels.
		/// </summary>
		protected Hashtable _paramGroup;

		protected UserTraceGroup _traceParam;

		protected DetectorParamGroup _detParam;

		protected Agilent.SA.Measurements.GPSAMeasurement _gpsaMeas;

		private IBooleanParameter _sigId;

		private IEnumParameter _sigIdMode;

		/// <summary>
		/// The only detector-auto parameter this panel is subscribed to; any code that replaces it
		/// must unsubscribe from the old one first.
		/// </summary>
		private IBooleanParameter _detectorSelAuto;

		/// <summary>
		/// Trace count read from "NUM_TRACES"; a value above one adds page 3 and shows both Select
		/// Trace keys.
		/// </summary>
		private int _numTraces;
		#endregion

		#region Private Attributes
		/// <summary>
		/// Passed, with m_normal, to the Detector Type branch panel in place of the parameter
		/// group.
		/// </summary>
		private bool m_emcOk;
		private bool m_normal;
		/// <summary>
		/// Consulted to learn whether trace 1 may only use Clear/Write.
		/// </summary>
		private GpsaDataInjector m_dataInjector;

		protected IOneOfNBranchSoftKeyInfo _selectedTrace;
		private IOneOfNSelectionSoftKeyInfo _clearWrite;
		protected IOneOfNSelectionSoftKeyInfo _average;
		protected IOneOfNSelectionSoftKeyInfo _maxHold;
		protected IOneOfNSelectionSoftKeyInfo _minHold;
		protected IOneOfNBranchSoftKeyInfo _viewBlank;
		private IActiveFunctionSoftKeyInfo _traceMarker;
		#endregion

		#region Protected Attributes
		protected IImmediateActionSoftKeyInfo _clearAllTraces;
		protected IImmediateActionSoftKeyInfo _presetTraces;
		/// <summary>
		/// Second Select Trace key, on page 2, bound to the same SelectedTrace parameter as
		/// _selectedTrace.
		/// </summary>
		protected IOneOfNBranchSoftKeyInfo _selectedTrace2;
		protected IAutoOneOfNSoftKeyInfo _detector;
		protected IBranchSoftKeyInfo _detPresets;
		protected IImmediateActionSoftKeyInfo _clearTrace;
		/// <summary>
		/// Math, Normalize and Copy/Exchange are created only by AddPage3, so they stay null when
		/// there is a single trace and every later use checks for null.
		/// </summary>
		protected IBranchSoftKeyInfo _math;
		protected IBranchSoftKeyInfo _normalize;
		protected IBranchSoftKeyInfo _copyExchange;
		#endregion
		#endregion attributes


		#region construction
		/// <summary>
		///   Initializes a new instance of the <see cref="TraceDetRootPanelInfo">TraceDetRootPanelInfo</see> class.
		/// </summary>
		/// <param name="data">Data dictionary.</param>
		/// <param name="theParamGroup">Associated parameter group.</param>
		/// <param name="gpsaMeas">GPSA measurement.</param>
		/// <remarks>
		///   This method initializes a new instance of the <see cref="TraceDetRootPanelInfo">TraceDetRootPanelInfo</see> class.
		/// </remarks>
		public TraceDetRootPanelInfo(IDataDictionary data, Hashtable theParamGroup, Agilent.SA.Measurements.GPSAMeasurement gpsaMeas)
			: base(data, data, theParamGroup, gpsaMeas) {
			// The direct cast throws if "UserTraceGroup" holds another type, while the as-cast
			// leaves _detParam null in that case.
			_paramGroup = theParamGroup;
			_traceParam = (UserTraceGroup)_paramGroup["UserTraceGroup"];
			_detParam = _paramGroup["DetectorGroup"] as DetectorParamGroup;
			_gpsaMeas = gpsaMeas;
			// The platform database must hold a boxed bool under "EMCSupportAvail"; a missing
			// entry yields null, and unboxing that throws. This constructor always sets m_normal
			// to true.
			Hashtable Ht = data.SafeGet<Hashtable>("PlatformDatabase");
			bool emc = (bool)Ht["EMCSupportAvail"];
			m_emcOk = emc;
			m_normal = true;
			Init();
		}

		/// <summary>
		/// Lets the caller supply the EMC and normal flags instead of reading them from the
		/// platform database.
		/// </summary>
		public TraceDetRootPanelInfo(IDataDictionary data, Hashtable theParamGroup, Agilent.SA.Measurements.GPSAMeasurement gpsaMeas, bool emcOk, bool normal)
			: base(data, data, theParamGroup, gpsaMeas) {
			_paramGroup = theParamGroup;
			_traceParam = (UserTraceGroup)_paramGroup["UserTraceGroup"];
			_detParam = _paramGroup["DetectorGroup"] as DetectorParamGroup;
			_gpsaMeas = gpsaMeas;
			m_emcOk = emcOk;
			m_normal = normal;
			Init();
		}

		/// <summary>
		/// Must run after the constructor has set _traceParam and _detParam, since
		/// SelectedTraceIndex and the detector-auto lookup dereference them.
		/// </summary>
		private void Init() {

			_sigId = _dataDictionary.SafeGet<IBooleanParameter>("SigID");
			_sigIdMode = _dataDictionary.SafeGet<IEnumParameter>("SigIDMode");
			// Bound to the trace selected at construction. Later trace changes rebind it to the
			// selected trace's detector-auto value.
			_detectorSelAuto = _detParam.DetectorAuto[SelectedTraceIndex];
			_dataDictionary.SafeGet<IEnumParameterArray>("Trace Type");
			m_dataInjector = _dataDictionary.SafeGet<GpsaDataInjector>("GpsaDataInjector");
			// Unboxed to int, so the dictionary entry must exist and hold an int.
			_numTraces = (int)_dataDictionary["NUM_TRACES"];


			// Add keys to panel
			AddKeys();

			// On activation, recomputes every key from the current parameter values.
			// OnSigIdChanged runs last, so its Enabled values for Math and Normalize are the ones
			// that remain.
			this.ActiveContext = delegate(object sender, EventArgs e) {
				BindDetectorKeys();
				UpdateTraceTypeHL();
				UpdateViewBlankHighlight();
				OnNormalizeEnabledChanged(sender, e);
				OnNormalizeStateChange(sender, e);
				OnMathTypeEnabledChanged(sender, e);
				OnDetectorSelAutoValueChanged(sender, e);
				OnSigIdChanged(sender, e);
			};
		}

		/// <summary>
		/// Hooks change events for each of the TraceTypes.Size traces; the same index walks
		/// TraceUpdates and TraceDisplays, so those arrays need at least that many entries.
		/// </summary>
		protected override void ConnectEvents() {
			if (_traceParam != null) {
				_traceParam.SelectedTrace.AfterValueChanged += OnSelectedTraceValueChanged;
				for (int i = 0; i < _traceParam.TraceTypes.Size; i++) {
					_traceParam.TraceTypes[i].AfterValueChanged += OnTraceTypeValueChanged;
					_traceParam.TraceUpdates[i].AfterValueChanged += OnTraceUpdateValueChanged;
					_traceParam.TraceDisplays[i].AfterValueChanged += OnTraceDisplayValueChanged;
				}
				_traceParam.NormalizeState.EnabledChanged += OnNormalizeEnabledChanged;
				_traceParam.NormalizeState.AfterValueChanged += OnNormalizeStateChange;
				_traceParam.MathType.EnabledChanged += OnMathTypeEnabledChanged;
			}
			// A new delegate for the same instance method compares equal, so DisconnectEvents can
			// remove the subscription by building another one.
			EventHandler eh = new EventHandler(OnSigIdChanged);
			if (_sigId != null) {
				_sigId.AfterValueChanged += eh;
			}
			if (_sigIdMode != null) {
				_sigIdMode.AfterValueChanged += eh;
			}
			if (_detParam != null) {
				// Rebinds to the trace selected at connect time, so the subscription follows the
				// current selection rather than the one seen in Init.
				_detectorSelAuto = _detParam.DetectorAuto[SelectedTraceIndex];
				_detectorSelAuto.AfterValueChanged += OnDetectorSelAutoValueChanged;
			}
			base.ConnectEvents();
		}

		protected override void DisconnectEvents() {
			if (_traceParam != null) {
				_traceParam.SelectedTrace.AfterValueChanged -= OnSelectedTraceValueChanged;
				for (int i = 0; i < _traceParam.TraceTypes.Size; i++) {
					_traceParam.TraceTypes[i].AfterValueChanged -= OnTraceTypeValueChanged;
					_traceParam.TraceUpdates[i].AfterValueChanged -= OnTraceUpdateValueChanged;
					_traceParam.TraceDisplays[i].AfterValueChanged -= OnTraceDisplayValueChanged;
				}
				_traceParam.NormalizeState.EnabledChanged -= OnNormalizeEnabledChanged;
				_traceParam.NormalizeState.AfterValueChanged -= OnNormalizeStateChange;
				_traceParam.MathType.EnabledChanged -= OnMathTypeEnabledChanged;
			}
			EventHandler eh = new EventHandler(OnSigIdChanged);
			if (_sigId != null) {
				_sigId.AfterValueChanged -= eh;
			}
			if (_sigIdMode != null) {
				_sigIdMode.AfterValueChanged -= eh;
			}
			if (_detParam != null) {
				// Removes the handler from whichever detector-auto parameter is current, which
				// OnSelectedTraceValueChanged keeps in step with the selection.
				_detectorSelAuto.AfterValueChanged -= OnDetectorSelAutoValueChanged;
			}
			base.DisconnectEvents();
		}
		#endregion construction

		#region private methods
		/// <summary>
		/// Adds Keys to Trace/Detector Root Panel.
		/// </summary>
		private void AddKeys() {
			// Set panel title
			Title = Resin.TraceDetectorTitle;

			// Add Page 1 keys
			AddPage1();

			// Add page break
			AddPageBreak();

			// Add Page 2 keys
			AddPage2();

			//don't add Page 3 unless more than one trace, copyExchange		
			if (_numTraces > 1) {
				AddPageBreak();
				AddPage3();
			}
		}

		/// <summary>
		/// Adds Keys to Trace/Detector Root Panel Page 1.
		/// </summary>
		protected virtual void AddPage1() {
			_selectedTrace = SoftKeyInfoFactory.CreateInstance(_selectedTrace);
			_clearWrite = SoftKeyInfoFactory.CreateInstance(_clearWrite);
			_average = SoftKeyInfoFactory.CreateInstance(_average);
			_maxHold = SoftKeyInfoFactory.CreateInstance(_maxHold);
			_minHold = SoftKeyInfoFactory.CreateInstance(_minHold);
			_viewBlank = SoftKeyInfoFactory.CreateInstance(_viewBlank);
			_traceMarker = SoftKeyInfoFactory.CreateInstance(_traceMarker);

			HelpContext = 0x0f2b;
			_selectedTrace.HelpContext = 0x0cf2;
			_traceMarker.HelpContext = 0x0000;
			_clearWrite.HelpContext = 0x0cf3;
			_average.HelpContext = 0x0cf4;
			_maxHold.HelpContext = 0x0cf5;
			_minHold.HelpContext = 0x0cf6;
			_viewBlank.HelpContext = 0x0cf7;

			// Select Trace
			_selectedTrace.Name = "_selectedTrace";
			_selectedTrace.ButtonStyle = OneOfNBranchStyle.OpenBranch;
			_selectedTrace.SetMultilineLabels(Resin.SelectTrace);
			// Initial readback shown until a selection event updates it.
			_selectedTrace.Readback1 = "1";
			_selectedTrace.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo), _dataDictionary, _paramGroup);
			_selectedTrace.SelectedDataParameter = _traceParam.SelectedTrace;
			// With one trace there is nothing to choose, so the key is hidden.
			if (_numTraces > 1) {
				_selectedTrace.Visible = true;
			}
			else {
				_selectedTrace.Visible = false;
			}
			this.Add(_selectedTrace);

			// Clear/Write
			_clearWrite.Name = "_clearWrite";
			_clearWrite.ButtonStyle = ImmediateActionStyle.ImmediateAction;
			_clearWrite.SetMultilineLabels(Resin.ClearWrite);
			// Each trace-type key writes its type to the selected trace only, then refreshes the
			// highlight at once instead of waiting for the change event.
			_clearWrite.Click = delegate(object sender, EventArgs args) {
				_traceParam.TraceTypes[SelectedTraceIndex].Value = TraceType.Clearwrite;
				UpdateTraceTypeHL();
			};
			this.Add(_clearWrite);

			// Average
			_average.Name = "_average";
			_average.ButtonStyle = ImmediateActionStyle.ImmediateAction;
			_average.SetMultilineLabels(Resin.TraceAverage);
			_average.Click = delegate(object sender, EventArgs args) {
				_traceParam.TraceTypes[SelectedTraceIndex].Value = TraceType.Average;
				UpdateTraceTypeHL();
			};
			// The empty handler replaces the default disabled-click behaviour. Clear/Write gets
			// none because nothing in this class disables it.
			_average.DisabledClick += OnTraceTypeDisabledClicked;
			this.Add(_average);

			// Max Hold
			_maxHold.Name = "_maxHold";
			_maxHold.ButtonStyle = ImmediateActionStyle.ImmediateAction;
			_maxHold.SetMultilineLabels(Resin.MaxHold);
			_maxHold.Click = delegate {
				_traceParam.TraceTypes[SelectedTraceIndex].Value = TraceType.Maxhold;
				UpdateTraceTypeHL();
			};
			_maxHold.DisabledClick += OnTraceTypeDisabledClicked;
			this.Add(_maxHold);

			// Min hold
			_minHold.Name = "_minHold";
			_minHold.ButtonStyle = ImmediateActionStyle.ImmediateAction;
			_minHold.SetMultilineLabels(Resin.MinHold);
			_minHold.Click = delegate {
				_traceParam.TraceTypes[SelectedTraceIndex].Value = TraceType.Minhold;
				UpdateTraceTypeHL();
			};
			_minHold.DisabledClick += OnTraceTypeDisabledClicked;
			this.Add(_minHold);

			// Groups the four trace-type keys as one one-of-N set.
			OneOfNInfoList TraceText = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _clearWrite, _average, _maxHold, _minHold });
			OneOfNInfoListCollection.Add(TraceText);

			// View/Blank
			_viewBlank.Name = "_viewBlank";
			_viewBlank.ButtonStyle = OneOfNBranchStyle.OpenBranch;
			_viewBlank.SetMultilineLabels(Resin.ViewBlank);
			_viewBlank.Readback1 = Resin.TraceOnReadback;
			_viewBlank.BranchContext = new SoftPanelActivationInfo(typeof(ViewBlankPanelInfo), _dataDictionary, _paramGroup);
			this.Add(_viewBlank);
		}

		/// <summary>
		/// Adds Keys to Trace/Detector Root Panel Page 2.
		/// </summary>
		protected virtual void AddPage2() {
			_selectedTrace2 = SoftKeyInfoFactory.CreateInstance(_selectedTrace2);
			_detector = SoftKeyInfoFactory.CreateInstance(_detector);
			_detPresets = SoftKeyInfoFactory.CreateInstance(_detPresets);
			_clearTrace = SoftKeyInfoFactory.CreateInstance(_clearTrace);
			_clearAllTraces = SoftKeyInfoFactory.CreateInstance(_clearAllTraces);
			_presetTraces = SoftKeyInfoFactory.CreateInstance(_presetTraces);

			HelpContext = 0x0cef;
			_selectedTrace2.HelpContext = 0x0cf2;
			_detector.HelpContext = 0x0cf9;
			_detPresets.HelpContext = 0x0d05;
			_clearTrace.HelpContext = 0x0d0b;
			_clearAllTraces.HelpContext = 0x0d0c;

			// Select Trace
			_selectedTrace2.Name = "_selectedTrace2";
			_selectedTrace2.ButtonStyle = OneOfNBranchStyle.OpenBranch;
			_selectedTrace2.SetMultilineLabels(Resin.SelectTrace);
			_selectedTrace2.Readback1 = "Trace1";
			_selectedTrace2.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo), _dataDictionary, _paramGroup);
			_selectedTrace2.SelectedDataParameter = _traceParam.SelectedTrace;
			if (_numTraces > 1) {
				_selectedTrace2.Visible = true;
			}
			else {
				_selectedTrace2.Visible = false;
			}
			this.Add(_selectedTrace2);

			// Detector
			_detector.Name = "_detector";
			_detector.SetMultilineLabels(Resin.Detector);
			// The Detector Type panel receives the EMC and normal flags rather than the parameter
			// group.
			_detector.BranchContext = new SoftPanelActivationInfo(typeof(DetectorTypePanelInfo), _dataDictionary, m_emcOk, m_normal);
			this.Add(_detector);

			// Detector Presets
			_detPresets.Name = "_detPresets";
			_detPresets.ButtonStyle = BranchStyle.CloseBranch;
			_detPresets.SetMultilineLabels(Resin.PresetDetectors);
			_detPresets.BranchContext = new SoftPanelActivationInfo(typeof(DetectorPresetPanelInfo), _dataDictionary, _paramGroup);
			this.Add(_detPresets);

			// Clear Trace
			_clearTrace.Name = "_clearTrace";
			_clearTrace.ButtonStyle = ImmediateActionStyle.ImmediateAction;
			_clearTrace.SetMultilineLabels(Resin.ClearTrace);
			_clearTrace.Click = delegate(object sender, EventArgs e) {
				// SelectedTrace is one-based and WhichTrace is zero-based; for example, trace 3
				// becomes WhichTrace value 2.
				WhichTrace trace = (WhichTrace)(_traceParam.SelectedTrace.Value - 1);
				_traceParam.DoClearTrace(trace);
			};
			this.Add(_clearTrace);

			// Clear All Traces
			_clearAllTraces.Name = "_clearAllTraces";
			_clearAllTraces.ButtonStyle = ImmediateActionStyle.ImmediateAction;
			_clearAllTraces.SetMultilineLabels(Resin.ClearAllTraces);
			_clearAllTraces.Click = delegate(object sender, EventArgs e) {
				// Unlike Clear Trace, this passes the one-based selected trace number unchanged.
				_traceParam.DoClearAllTraces(_traceParam.SelectedTrace.Value);
			};
			this.Add(_clearAllTraces);

			// Preset All Traces
			_presetTraces.Name = "_presetTraces";
			_presetTraces.ButtonStyle = ImmediateActionStyle.Greyable;
			_presetTraces.SetMultilineLabels(Resin.PresetAllTraces);
			_presetTraces.Click = delegate(object sender, EventArgs e) {
				// Presets every trace with Clear/Write as its trace type, passed as the enum's
				// integer value.
				_traceParam.DoPresetAllTraces((int)TraceType.Clearwrite);
			};
			this.Add(_presetTraces);
		}

		/// <summary>
		/// Adds Keys to Trace/Detector Root Panel Page 3 copyExchange
		/// </summary>
		protected virtual void AddPage3() {
			_math = SoftKeyInfoFactory.CreateInstance(_math);
			_copyExchange = SoftKeyInfoFactory.CreateInstance(_copyExchange);
			_normalize = SoftKeyInfoFactory.CreateInstance(_normalize);

			HelpContext = 0x0cef;
			_math.HelpContext = 0x0d0d;
			_normalize.HelpContext = 0x0d16;
			_copyExchange.HelpContext = 0x0d1c;

			// Trace Math
			_math.Name = "_math";
			_math.ButtonStyle = BranchStyle.OpenBranch;
			_math.SetMultilineLabels(Resin.Math);
			_math.BranchContext = new SoftPanelActivationInfo(typeof(TraceMathPanelInfo), _dataDictionary, _paramGroup);
			// A disabled Math key posts the MathType parameter's own disabled message as an
			// advisory.
			_math.DisabledClick = delegate(object sender, EventArgs e) {
				PostMessage(_traceParam.MathType.DisabledErrorMessage);
			};
			this.Add(_math);

			// Copy/Exchange
			_copyExchange.Name = "_copyExchange";
			_copyExchange.ButtonStyle = BranchStyle.CloseBranch;
			_copyExchange.SetMultilineLabels(Resin.CopyExchange);
			_copyExchange.BranchContext = new SoftPanelActivationInfo(typeof(CopyExchangePanelInfo), _dataDictionary, _paramGroup);
			this.Add(_copyExchange);

			// Normalize
			_normalize.Name = "_normalize";
			_normalize.ButtonStyle = BranchStyle.BranchInd;
			_normalize.SetMultilineLabels(Resin.Normalize);
			// Starts as Off; OnNormalizeStateChange later switches it between On and Off to follow
			// NormalizeState.
			_normalize.SetMultilineSupplemental("[" + Resin.Off + "]");
			_normalize.BranchContext = new SoftPanelActivationInfo(typeof(NormalizePanelInfo), _dataDictionary, _gpsaMeas, _paramGroup);
			_normalize.DisabledClick = delegate(object sender, EventArgs e) {
				PostMessage(_traceParam.NormalizeState.DisabledErrorMessage);
			};
			this.Add(_normalize);
		}
		#endregion

		#region update methods
		/// <summary>
		/// Gets the selected trace index.
		/// </summary>
		/// <value>The selected trace index.</value>
		protected int SelectedTraceIndex {
			// Converts the one-based SelectedTrace value to an array index; for example, trace 1
			// gives 0.
			get { return _traceParam.SelectedTrace.Value - 1; }
		}

		/// <summary>
		/// Updates the highlighting of the Trace Type keys Clear/Write, Average, Max Hold, and Min Hold.
		/// Also updates Enabled according to state of injected data need.
		/// </summary>
		protected void UpdateTraceTypeHL() {
			int selTrace = _traceParam.SelectedTrace.Value - 1;
			// Only trace 1 can be restricted. With trace 1 selected and the injector reporting
			// Clear/Write only, this is false. Any other trace gives true without asking the
			// injector.
			bool trace1WriteAllowed = selTrace != 0 || !m_dataInjector.IsTrace1ClearwriteOnly(_dataDictionary);
			// All four keys are reset to Normal first, so exactly one ends up NormalOn for the
			// four known types.
			_clearWrite.KeyState = SoftKeyStates.Normal;
			_average.KeyState = SoftKeyStates.Normal;
			// Average also needs the Average member of the selected trace's type enum to be
			// enabled.
			_average.Enabled = trace1WriteAllowed && _traceParam.TraceTypes[selTrace].GetEnumMemberInfo(TraceType.Average).Enabled;
			_maxHold.KeyState = SoftKeyStates.Normal;
			_maxHold.Enabled = trace1WriteAllowed;
			_minHold.KeyState = SoftKeyStates.Normal;
			_minHold.Enabled = trace1WriteAllowed;
			switch ((TraceType)_traceParam.TraceTypes[selTrace].Value) {
			case TraceType.Clearwrite:
				_clearWrite.KeyState = SoftKeyStates.NormalOn;
				break;
			case TraceType.Average:
				_average.KeyState = SoftKeyStates.NormalOn;
				break;
			case TraceType.Maxhold:
				_maxHold.KeyState = SoftKeyStates.NormalOn;
				break;
			case TraceType.Minhold:
				_minHold.KeyState = SoftKeyStates.NormalOn;
				break;
			default:
				// An unknown type fails only in debug builds; otherwise all four keys stay
				// unhighlighted.
				Debug.Assert(false);
				break;
			}
		}

		/// <summary>
		/// Called when the selected trace changes. Shows and configures soft keys according to selected trace.
		/// </summary>
		protected void OnSelectedTraceValueChanged(object sender, EventArgs e) {
			// Unsubscribing before the field is replaced stops the previous trace's detector-auto
			// value from still driving the Auto indicator.
			_detectorSelAuto.AfterValueChanged -= OnDetectorSelAutoValueChanged;
			_detectorSelAuto = _detParam.DetectorAuto[SelectedTraceIndex];
			_detectorSelAuto.AfterValueChanged += OnDetectorSelAutoValueChanged;
			// Called directly so the Auto indicator shows the new trace's value at once, rather
			// than on that value's next change.
			OnDetectorSelAutoValueChanged(sender, e);
			BindDetectorKeys();
			UpdateTraceTypeHL();
			UpdateViewBlankHighlight();
		}

		/// <summary>
		/// Called when the trace type changes. Updates Trace/Type soft key highlighting.
		/// </summary>
		protected void OnTraceTypeValueChanged(object sender, EventArgs e) {
			UpdateTraceTypeHL();
		}

		/// <summary>
		/// Called when a soft key is clicked that is disabled. Don't need to do anything but don't want the default implementation
		/// which posts a message under certain circumstances, resulting in multiple message lines being posted.
		/// </summary>
		protected void OnTraceTypeDisabledClicked(object sender, EventArgs e) {
		}

		/// <summary>
		/// Called when the display state of the trace changes. Updates the View/Blank title.
		/// </summary>
		protected void OnTraceUpdateValueChanged(object sender, EventArgs e) {
			UpdateViewBlankHighlight();
		}

		/// <summary>
		/// Called when the display state of the trace changes. Updates the View/Blank title.
		/// </summary>
		protected void OnTraceDisplayValueChanged(object sender, EventArgs e) {
			UpdateViewBlankHighlight();
		}

		/// <summary>
		/// Called when the selected trace changes. Updates the detector parameter bound to the Detector key.
		/// </summary>
		protected virtual void BindDetectorKeys() {
			int traceIndex = SelectedTraceIndex;
			// Binds the Detector key to the selected trace's detector function and copies that
			// parameter's Enabled state.
			_detector.SelectedEnumParameter = _detParam.DetectorFunction[traceIndex];
			_detector.Enabled = _detParam.DetectorFunction[traceIndex].Enabled;
		}

		/// <summary>
		/// Updates the View/Blank title to reflect the state of the trace.
		/// </summary>
		private void UpdateViewBlankHighlight() {
			int ix = _traceParam.SelectedTrace.Value - 1;
			// Maps the update and display flags. Both on gives the trace-on readback, display only
			// gives View, update only gives Background, and neither gives Blank.
			if (_traceParam.TraceUpdates[ix].Value && _traceParam.TraceDisplays[ix].Value) {
				_viewBlank.Readback1 = Resin.TraceOnReadback;
			}
			else if (!_traceParam.TraceUpdates[ix].Value && _traceParam.TraceDisplays[ix].Value) {
				_viewBlank.Readback1 = Resin.View;
			}
			else if (_traceParam.TraceUpdates[ix].Value && !_traceParam.TraceDisplays[ix].Value) {
				_viewBlank.Readback1 = Resin.BackgroundReadback;
			}
			else {
				_viewBlank.Readback1 = Resin.Blank;
			}
		}

		/// <summary>
		/// Called when the value or mode of the SigID indicator changes. Enables/disables soft keys that are not available when SigID is on or
		/// SigID in Analysis mode.
		/// </summary>
		private void OnSigIdChanged(object sender, EventArgs e) {
			bool sigIdOn = _sigId.Value;
			// Analysis mode matters only while SigID is on. For example, SigID on in another mode
			// leaves View/Blank and Copy/Exchange enabled but disables Detector Presets, Preset
			// All Traces, Math and Normalize.
			bool blockIt = sigIdOn && (SigIDMode)_sigIdMode.Value == SigIDMode.Analysis;
			_viewBlank.Enabled = !blockIt;
			_detPresets.Enabled = !sigIdOn;
			_presetTraces.Enabled = !sigIdOn;
			// _math, _copyExchange and _normalize are created only when there is more than one
			// trace, so they are updated only if page 3 exists.
			if (_math != null) _math.Enabled = !sigIdOn;
			if (_copyExchange != null) _copyExchange.Enabled = !blockIt;
			if (_normalize != null) _normalize.Enabled = !sigIdOn;
			// Re-derives the trace-type and Detector key states, whose Enabled values come from
			// the injector and their own parameters.
			UpdateTraceTypeHL();
			BindDetectorKeys();
		}

		private void OnNormalizeEnabledChanged(object sender, EventArgs e) {
			if (_normalize != null) _normalize.Enabled = _traceParam.NormalizeState.Enabled;
		}

		private void OnNormalizeStateChange(object sender, EventArgs e) {
			// The readback is rebuilt in brackets from the On and Off resources.
			if (_normalize != null) _normalize.SupplementalText = _traceParam.NormalizeState.Value ? "[" + Resin.On + "]" : "[" + Resin.Off + "]";
		}

		private void PostMessage(string mesg) {
			// If no message service is registered, the message is dropped.
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			if (messageService != null) {
				messageService.PostAdvisoryMsg(mesg);
			}
		}

		private void OnMathTypeEnabledChanged(object sender, EventArgs e) {
			if (_math != null) _math.Enabled = _traceParam.MathType.Enabled;
		}

		protected virtual void OnDetectorSelAutoValueChanged(object sender, EventArgs e) {
			// Mirrors the selected trace's detector-auto value onto the Detector key's Auto
			// indicator.
			_detector.Auto = _detectorSelAuto.Value;
		}
		#endregion
	}
}
#pragma warning restore 108
#pragma warning restore 114
