// Stand-in for the host's ResultControl: a UserControl holding one result (graph or table), with its own event connections and desired size.
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ResultControl : UserControl, IResultControl, Keysight.SA.Measurements.Misc.IMeasurementViewPanel {
        /// <summary>The view container and measurement the panel shows (as a view panel).</summary>
        MeasurementViewContainer Keysight.SA.Measurements.Misc.IMeasurementViewPanel.ParentDisplay { get; set; }
        Agilent.SA.Application.IMeasurement Keysight.SA.Measurements.Misc.IMeasurementViewPanel.ParentMeas { get; set; }

        /// <summary>Whether the annotation around the graphs is shown; derived controls lay out on a change.</summary>
        public virtual bool ScreenAnnotationVisible { get; set; } = true;

        /// <summary>The data lock, seen by derived classes ahead of the WinForms DataObject their usings also import.</summary>
        protected static class DataObject {
            public static readonly System.Func<object> SyncRoot = Keysight.SA.Data.DataObject.SyncRoot;
        }

        protected GroupBox _border;
        private DisplayBase _defaultGraph;
        private readonly EventConnectionManager _eventConnectionManager = new EventConnectionManager();
        private bool _eventsConnected;

        public ResultControl() {
            _border = new GroupBox();
            _border.Name = "_border";
            _border.Dock = DockStyle.Fill;
            _border.Visible = false;
            Controls.Add(_border);
            DesiredSize = new Size(100, 100);
        }

        /// <summary>A result of the measurement whose dictionary is given.</summary>
        public ResultControl(IDataDictionary dataDictionary) : this() {
            _dataDictionary = dataDictionary;
        }

        protected IDataDictionary _dataDictionary;

        /// <summary>The dictionary given, else that of the measurement whose screen holds the control.</summary>
        public IDataDictionary DataDictionary {
            get {
                for (Control c = Parent; _dataDictionary == null && c != null; c = c.Parent)
                    if (c is MeasurementViewContainer)
                        return ((MeasurementViewContainer)c).DataDictionary;
                return _dataDictionary;
            }
        }

        public string ResultName { get; set; }

        /// <summary>The viewer of the control's results: the scalar results it shows by name (none here).</summary>
        public ResultViewer Viewer { get; } = new ResultViewer();

        /// <summary>Unmarks the window (redraws it).</summary>
        public virtual void HideOutline() {
            Invalidate();
        }

        /// <summary>Marks the window as the selected one (redraws it).</summary>
        public virtual void ShowOutline() {
            Invalidate();
        }
        public string Caption { get; set; }
        public Size DesiredSize { get; set; }
        public virtual MetricsDisplayBase DefaultMetrics { get; set; }

        /// <summary>The graph this result draws into; it fills the control when added.</summary>
        public DisplayBase DefaultGraph {
            get { return _defaultGraph; }
            set {
                _defaultGraph = value;
                if (value != null)
                    value.Dock = DockStyle.Fill;
            }
        }

        /// <summary>Whether the traces' labels are shown.</summary>
        public virtual bool TraceAnnotationVisible { get; set; } = true;

        public EventConnectionManager EventConnectionManager {
            get { return _eventConnectionManager; }
        }

        // Like the results view it sits in, a result connects its events (and takes the settings) once it is on screen.
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            DoConnectEvents();
        }

        public void DoConnectEvents() {
            if (_eventsConnected)
                return;
            _eventsConnected = true;
            InitializeEvents();
            Activate();
        }

        public void DoDisconnectEvents() {
            if (!_eventsConnected)
                return;
            _eventsConnected = false;
            UnInitializeEvents();
            InActivate();
        }

        /// <summary>Draws the result again: its graph repaints with the data it holds now.</summary>
        public virtual void Redraw() {
            if (DefaultGraph != null)
                DefaultGraph.RequestRedraw();
            else if (IsHandleCreated)
                Invalidate(true);
        }

        protected virtual void Activate() {
        }

        /// <summary>Called when the result is no longer shown.</summary>
        protected virtual void InActivate() {
        }

        protected virtual void InitializeEvents() {
            _eventConnectionManager.Connect();
        }

        protected virtual void UnInitializeEvents() {
            _eventConnectionManager.Disconnect();
        }


        /// <summary>The place of this window when the user steps through the windows.</summary>
        public int NextWindowOrder { get; set; }

        /// <summary>Removes the hosted result controls.</summary>
        public void Clear() {
            Controls.Clear();
        }
    }
}
