// Stand-in for the host's MeasurementViewContainer: one measurement's screen (measurement bar on top, results views below), its hard key dispatch, event connection and a draw timer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class MeasurementViewContainer : UserControl, IMeasurementViewContainer {
        /// <summary>The data lock, seen by derived classes ahead of the WinForms DataObject their usings also import.</summary>
        protected static class DataObject {
            public static object SyncRoot {
                get { return Keysight.SA.Data.DataObject.SyncRoot; }
            }
        }

        protected IDataDictionary _dataDictionary;
        /// <summary>Whether an amplitude correction group break holds the measurement.</summary>
        protected IBooleanParameter _isAmpcorGroupBreak;
        protected IMeasurement _measurement;
        protected ResultsView _resultsView;
        protected ResultsView _activeView;
        protected IEnumParameter _themes;
        /// <summary>Whether the selected window is zoomed (Large) or all windows are shown (Normal).</summary>
        protected IEnumParameter _windowState = new EnumParameter("WindowState", typeof(WindowState), WindowState.Normal);
        protected IBooleanParameter _extMixViewState;

        private readonly IApplicationView _parentView;
        private readonly EventConnectionManager _eventConnectionManager = new EventConnectionManager();
        private readonly List<ResultsView> _views = new List<ResultsView>();
        private readonly Panel _body = new Panel();
        private readonly Timer _drawTimer = new Timer();
        protected MeasurementBar _measurementBar;
        private bool _active;

        /// <summary>The designer's container: no measurement, no view.</summary>
        public MeasurementViewContainer() : this(null, null) {
        }

        public MeasurementViewContainer(IMeasurement meas, IApplicationView parentView) {
            _parentView = parentView;
            Measurement = meas;
            _measurement = meas;
            _dataDictionary = meas == null ? null : meas.DataDictionary;
            if (_dataDictionary != null) {
                if (_dataDictionary.Contains("Themes"))
                    _themes = _dataDictionary.SafeGet<IEnumParameter>("Themes");
                if (_dataDictionary.Contains("ExtMixViewState"))
                    _extMixViewState = _dataDictionary.SafeGet<IBooleanParameter>("ExtMixViewState");
            }
            _body.Dock = DockStyle.Fill;
            _body.Name = "ResultsArea";
            Controls.Add(_body);
            // Hooked once the body is in, so that no SetSize reaches a subclass before its constructor runs.
            _body.Resize += delegate { SetSize(); };
            // The application makes a measurement's screen while its own window is on screen, and docks it there at
            // once: made for a view that has its window, the container gets its own, so that what its constructor
            // sends through SafeBeginInvoke runs from the message loop, once the container is made.
            Control view = parentView as Control;
            if (view != null && view.IsHandleCreated)
                CreateHandle();
            _drawTimer.Interval = 100;
            _drawTimer.Tick += delegate {
                if (!_active) return;
                // The next redraw is timed from the end of this one: a redraw slower than the interval
                // does not find another tick already due (a message loop would never empty).
                _drawTimer.Stop();
                // As a timer message comes only when no other message waits, calls already posted to
                // the window (a view switch) run before the redraw.
                MethodInvoker draw = delegate {
                    if (!_active || IsDisposed) return;
                    DrawResults();
                    if (_active && !IsDisposed) _drawTimer.Start();
                };
                if (IsHandleCreated) BeginInvoke(draw); else draw();
            };
        }

        /// <summary>Paints the screen in the set theme's background colour.</summary>
        protected void UpdateThemeColor() {
            if (_themes != null)
                BackColor = Agilent.SA.Graph.ThemeColorUtility.Instance.GetColorMetrics((Agilent.SA.Types.Themes)_themes.Value).BackColor;
            Invalidate(true);
        }

        #region Properties
        /// <summary>The measurement this container shows.</summary>
        public IMeasurement Measurement { get; private set; }

        /// <summary>The view shown first and after a mode preset.</summary>
        public IResultsView DefaultView { get; set; }

        /// <summary>Set by a container whose views are built while it runs.</summary>
        protected bool IsDynamic { get; set; }

        public IDataDictionary DataDictionary {
            get { return _dataDictionary; }
        }



        /// <summary>Whether the soft panels follow the active window on their own (kept).</summary>
        public bool SoftPanelAutoControl { get; private set; }

        public void SetSoftPanelAutoControl(bool state) {
            SoftPanelAutoControl = state;
        }

        /// <summary>Whether the soft panels follow an owner (a marker handler) on their own; kept by owner.</summary>
        public static void SetSoftPanelAutoControl(object owner, bool state) {
            if (owner != null) AutoControlOwners[owner] = state;
        }

        private static readonly Dictionary<object, bool> AutoControlOwners = new Dictionary<object, bool>();

        /// <summary>The state of the Amplitude Correction key handed to the Input/Output panel.</summary>
        public Agilent.SA.Types.KeyState AmplitudeCorrectionKeyState { get; set; } = Agilent.SA.Types.KeyState.Enabled;

        public IApplicationView ParentView {
            get { return _parentView; }
        }

        /// <summary>The parent view's soft panel manager.</summary>
        public SoftPanelContainer PanelBase {
            get { return _parentView == null ? null : _parentView.PanelBase; }
        }

        public ActiveFunctionControl ActiveFunction {
            get { return _parentView == null ? null : _parentView.ActiveFunction; }
        }

        public EventConnectionManager EventConnectionManager {
            get { return _eventConnectionManager; }
        }

        /// <summary>Shows or hides the measurement bar.</summary>
        public virtual bool MeasBarVisible {
            get { return _measurementBar != null && _measurementBar.Visible; }
            set { if (_measurementBar != null) _measurementBar.Visible = value; }
        }
        /// <summary>Screen and trace annotation on or off (kept for the views that read them).</summary>
        public virtual bool ScreenAnnotationVisible { get; set; } = true;
        public virtual bool TraceAnnotationVisible { get; set; } = true;

        /// <summary>The bar shown at the top; setting it replaces the one shown.</summary>
        public MeasurementBar MeasurementBar {
            get { return _measurementBar; }
            set {
                if (_measurementBar == value)
                    return;
                if (_measurementBar != null)
                    Controls.Remove(_measurementBar);
                _measurementBar = value;
                if (value != null) {
                    value.Dock = DockStyle.Top;
                    if (!Controls.Contains(value))
                        Controls.Add(value);
                }
                _body.BringToFront();
            }
        }

        /// <summary>Milliseconds between two DrawResults calls while the container is active.</summary>
        public int Interval {
            get { return _drawTimer.Interval; }
            set { _drawTimer.Interval = System.Math.Max(1, value); }
        }

        public TerminationsProvider TerminationProvider { get; set; }

        /// <summary>The panel opened on mode preset (its activation info or panel type, as given); null leaves the panel as it is.</summary>
        public dynamic DefaultPanel { get; set; }

        /// <summary>The container's list of result views, when it has one.</summary>
        public ResultViewsMenuEntry ResultViewsMenu { get; set; }


        public ResultsView CurrentView {
            get { return _activeView; }
        }

        public int SelectedWindow {
            get { return _activeView == null ? 1 : _activeView.SelectedWindow; }
            set {
                if (_activeView != null)
                    _activeView.SelectedWindow = value;
            }
        }

        public string ActiveLayoutName {
            get { return _resultsView == null ? null : _resultsView.ActiveLayoutName; }
        }

        /// <summary>The size the results views have below the bar.</summary>
        public Size ViewClientSize {
            get { return _body.ClientSize; }
        }
        #endregion

        #region Views and layouts
        /// <summary>Creates the results view that lays out result controls by named layouts.</summary>
        protected void UseSplitterLayout() {
            if (_resultsView != null)
                return;
            _resultsView = new ResultsView();
            _resultsView.Name = "SplitterResultsView";
            AddView(_resultsView);
            ActiveView(_resultsView);
        }

        /// <summary>The views added, by their view names.</summary>
        protected readonly System.Collections.Hashtable _viewTable = new System.Collections.Hashtable();

        protected void AddView(ResultsView view) {
            if (view == null || _views.Contains(view))
                return;
            _views.Add(view);
            if (view.ViewName != null)
                _viewTable[view.ViewName] = view;
            view.Dock = DockStyle.Fill;
            view.Visible = false;
            _body.Controls.Add(view);
        }

        void IMeasurementViewContainer.ActiveView(ResultsView view) {
            ActiveView(view);
        }

        protected void ActiveView(IResultsView view) {
            ActiveView(view as ResultsView);
        }

        protected void ActiveView(ResultsView view) {
            AddView(view);
            foreach (ResultsView v in _views)
                v.Visible = v == view;
            _activeView = view;
            ActiveViewDisplayed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raised each time a results view is shown.</summary>
        public event EventHandler ActiveViewDisplayed;

        protected void AddLayout(string layoutName, LayoutType layoutType, List<Control> results) {
            UseSplitterLayout();
            _resultsView.AddLayout(layoutName, layoutType, results);
        }

        protected bool FindLayout(string layoutName) {
            UseSplitterLayout();
            return _resultsView.FindLayout(layoutName);
        }

        protected void ActiveLayout(string layoutName) {
            ActiveLayout(layoutName, 0);
        }

        /// <summary>Shows the layout at once, whatever the transition asked.</summary>
        protected void ActiveLayout(string layoutName, DisplayLayout.Transition transition) {
            ActiveLayout(layoutName, 0);
        }

        protected void ActiveLayout(string layoutName, int activeWindow) {
            UseSplitterLayout();
            ActiveView(_resultsView);
            // The splitter view is known by the name of the layout it shows.
            _resultsView.ViewName = layoutName;
            _resultsView.ActiveLayout(layoutName, activeWindow);
        }

        protected void SizeLayout() {
            if (_activeView != null)
                _activeView.SizeLayout();
        }

        /// <summary>Sets the DesiredSize of the shown result controls, then lays them out.</summary>
        protected virtual void SetSize() {
            SizeLayout();
        }

        /// <summary>Binds the container's parts to this measurement; the base has nothing more to bind.</summary>
        protected void UpdateAssociations() {
            if (_measurementBar != null)
                _measurementBar.Name = _measurementBar.Name ?? "MeasurementBar";
        }
        #endregion

        #region Activation
        /// <summary>Makes this the shown measurement: connects events and starts the draw timer once, and tells it the view is active each time it is shown.</summary>
        internal void ActivateContainer() {
            if (!_active) {
                _active = true;
                ConnectEvents();
                Activate();
                _drawTimer.Start();
            }
            ProcessApplicationViewActive();
        }

        internal void DeactivateContainer() {
            if (!_active)
                return;
            _active = false;
            _drawTimer.Stop();
            Inactivate();
            DisconnectEvents();
        }

        protected virtual void Activate() {
        }

        protected virtual void Inactivate() {
        }

        protected virtual void ConnectEvents() {
            _eventConnectionManager.Connect();
        }

        protected virtual void DisconnectEvents() {
            _eventConnectionManager.Disconnect();
        }

        /// <summary>Called each time the application view shows this container.</summary>
        protected virtual void ProcessApplicationViewActive() {
        }

        /// <summary>Mode preset: opens the default panel.</summary>
        public virtual void DoModePreset() {
            if (DefaultPanel != null && PanelBase != null)
                PanelBase.SetContext(DefaultPanel);
        }

        /// <summary>Redraws the results; called by the draw timer every Interval ms while active.</summary>
        protected virtual void DrawResults() {
        }

        public void Redraw() {
            DrawResults();
        }

        protected virtual bool PromptAmpcorGroupBreakMsg() {
            return false;
        }

        public virtual void DoAmpcorState(bool state) {
        }

        public virtual void DoMPAdapterAmpcorState(bool state) {
        }

        public virtual void DoExtMixViewState(bool state) {
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                _drawTimer.Stop();
                _drawTimer.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Hard keys
        /// <summary>
        /// Runs the handler of a front-panel key: keyName "Frequency" calls ProcessFrequencyKey().
        /// Returns false when no such key exists.
        /// </summary>
        public bool ProcessHardKey(string keyName) {
            if (string.IsNullOrEmpty(keyName))
                return false;
            MethodInfo m = typeof(MeasurementViewContainer).GetMethod("Process" + keyName.Replace(" ", string.Empty) + "Key",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase, null, Type.EmptyTypes, null);
            if (m == null || !m.IsVirtual)
                return false;
            // The application's Peak Search key first moves the selected marker to the peak where the engine's marker
            // handler holds the markers (the SEM screens, whose own key only opens their menu, and Tx Power, which has none).
            Agilent.SA.Measurements.MarkerDataHandlerBase markers = keyName != "PeakSearch" ? null
                : (_measurement as Agilent.SA.Measurements.Sem.SemMeasurement)?.MarkerDataHandler ?? (_measurement as Agilent.SA.Measurements.TxPower.TxPowerMeas)?.MarkerDataHandler;
            markers?.MaxSearch(markers.GetSelectedMarker());
            try {
                m.Invoke(this, null);
            } catch (TargetInvocationException e) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        /// <summary>A key typed while the screen has the focus: the arrow, enter and back keys go to their handlers, the rest to numeric entry.</summary>
        public virtual void ProcessKeys(System.Windows.Forms.Keys e) {
            switch (e) {
                case System.Windows.Forms.Keys.Up: ProcessUpKey(); break;
                case System.Windows.Forms.Keys.Down: ProcessDownKey(); break;
                case System.Windows.Forms.Keys.Left: ProcessLeftKey(); break;
                case System.Windows.Forms.Keys.Right: ProcessRightKey(); break;
                case System.Windows.Forms.Keys.Enter: ProcessEnterKey(); break;
                case System.Windows.Forms.Keys.Back: ProcessBackSpaceKey(); break;
                case System.Windows.Forms.Keys.Space: ProcessSpaceKeys(); break;
                default: ProcessNumericKeys(e); break;
            }
        }

        protected virtual void ProcessFrequencyKey() { }
        protected virtual void ProcessFileKey() { }
        protected virtual void ProcessModeKey() { }
        protected virtual void ProcessRestartKey() { }
        protected virtual void ProcessContinuousKey() { }
        protected virtual void ProcessSingleKey() { }
        protected virtual void ProcessSpaceKeys() { }

        /// <summary>Turns a result control's graticule on or off; the control redraws.</summary>
        public virtual void SetGraticuleState(ResultControl rc, bool state) {
            if (rc != null)
                rc.Invalidate(true);
        }

        /// <summary>Raised when an amplitude correction group break starts or ends.</summary>
        protected virtual void OnIsAmpcorGroupBreakChanged(object sender, EventArgs e) { }
        protected virtual void ProcessAutoCoupleKey() { }
        /// <summary>The help topic of the Auto Couple key on this screen (0: the application's).</summary>
        public virtual int AutoCoupleHelpContext { get { return 0; } }
        protected virtual void ProcessSpanKey() { }
        protected virtual void ProcessAmplitudeKey() { }
        protected virtual void ProcessBWKey() { }
        protected virtual void ProcessSweepKey() { }
        protected virtual void ProcessTraceKey() { }
        protected virtual void ProcessMarkerKey() { }
        protected virtual void ProcessMarkerFunctionKey() { }
        protected virtual void ProcessNextMarkerKey() { }
        protected virtual void ProcessPeakSearchKey() { }
        protected virtual void ProcessMeasSetupKey() { }
        protected virtual void ProcessMeasureKey() { }
        protected virtual void ProcessTriggerKey() { }
        protected virtual void ProcessViewDisplayKey() { }
        protected virtual void ProcessInputOutputKey() { }
        protected virtual void ProcessSourceKey() { }
        protected virtual void ProcessZoomKey() { }

        /// <summary>Zooms the selected result window to fill the view (true) or shows all windows again (false).</summary>
        public void Zoom(bool zoom) {
            if (_resultsView != null) _resultsView.Zoom(zoom);
            _windowState.Value = zoom ? WindowState.Large : WindowState.Normal;
        }
        protected virtual void ProcessNextWindowKey() {
            if (_activeView != null)
                _activeView.NextWindow();
        }
        protected virtual void ProcessSplitScreenKey() { }
        protected virtual void ProcessEnterKey() { }
        protected virtual void ProcessReturnKey() {
            if (PanelBase != null)
                PanelBase.Previous();
        }
        protected virtual void ProcessModeSetupKey() { }
        protected virtual void ProcessEscKey() { }
        protected virtual void ProcessUpKey() { }
        protected virtual void ProcessDownKey() { }
        protected virtual void ProcessLeftKey() { }
        protected virtual void ProcessRightKey() { }
        protected virtual void ProcessBackSpaceKey() { }
        // A digit key typed while an active function is shown.
        protected virtual void ProcessNumericKeys(System.Windows.Forms.Keys keyData) { }
        // A front-panel key that reaches the view: the arrow, enter and back keys go to their handlers, the rest to the numeric entry.
        // The knob turned by rpgCount clicks, or the mouse wheel over the view.
        public virtual void DoRpg(int rpgCount) { }
        public virtual void DoMouseWheel(System.Windows.Forms.MouseEventArgs e) { }
        #endregion
    }
}
