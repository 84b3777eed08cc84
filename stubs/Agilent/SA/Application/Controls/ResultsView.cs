// Stand-in for the host's ResultsView: a UserControl that lays out result controls (windows) by named layouts and tracks the selected window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ResultsView : UserControl, IResultsView {
        /// <summary>Whether the annotation around the graphs is shown; derived controls lay out on a change.</summary>
        public virtual bool ScreenAnnotationVisible { get; set; } = true;

        private class Layout {
            public LayoutType Type;
            public List<Control> Controls;
            // False when a window was not made yet as the layout was added: it is added again.
            public bool Complete;
        }

        protected DockingManager _dockingManager = new DockingManager();
        /// <summary>Whether the selected window is zoomed to fill the view.</summary>
        protected bool _zoomedIn;
        private readonly Dictionary<string, Layout> _layouts = new Dictionary<string, Layout>();
        private readonly List<Control> _windows = new List<Control>();
        private string _activeLayoutName;
        private int _selectedWindow = 1;

        public event WindowEventHandler ActiveResultWindowChanging;
        public event EventHandler ActiveResultWindowChanged;

        public ResultsView() {
            Dock = DockStyle.Fill;
        }

        /// <summary>A view of the measurement whose settings it is given; its controls read them.</summary>
        public ResultsView(Agilent.SA.InstInterfaces.IDataDictionary data) : this() {
            DataDictionary = data;
        }

        /// <summary>The settings of the measurement shown.</summary>
        protected Agilent.SA.InstInterfaces.IDataDictionary DataDictionary { get; private set; }

        /// <summary>Whether the view rearranges itself as its controls come and go (kept).</summary>
        public bool IsDynamic { get; set; } = true;

        protected string _viewName;

        /// <summary>The name the container knows this view by.</summary>
        public string ViewName {
            get { return _viewName; }
            set { _viewName = value; }
        }

        /// <summary>The view's event connections, handed on to its result controls.</summary>
        public EventConnectionManager EventConnectionManager { get; } = new EventConnectionManager();

        public string ActiveLayoutName {
            get { return _activeLayoutName; }
        }

        /// <summary>The windows (result controls) shown now, in layout order.</summary>
        public IList<Control> Windows {
            get { return _windows.AsReadOnly(); }
        }

        /// <summary>1-based number of the selected window; a result control is selected through CurrentWindow, as a view that
        /// lays its windows out again for the one selected overrides it.</summary>
        public int SelectedWindow {
            get { return _selectedWindow; }
            set {
                if (value < 1 || value > System.Math.Max(1, _windows.Count) || value == _selectedWindow)
                    return;
                IResultControl window = value <= _windows.Count ? _windows[value - 1] as IResultControl : null;
                if (window != null)
                    CurrentWindow = window;
                else
                    Select(value);
            }
        }

        private void Select(int value) {
            if (value == _selectedWindow)
                return;
            WindowEventArgs e = new WindowEventArgs(value);
            if (ActiveResultWindowChanging != null)
                ActiveResultWindowChanging(this, e);
            _selectedWindow = value;
            if (ActiveResultWindowChanged != null)
                ActiveResultWindowChanged(this, e);
            Invalidate(true);
        }

        public virtual IResultControl CurrentWindow {
            get { return _selectedWindow >= 1 && _selectedWindow <= _windows.Count ? _windows[_selectedWindow - 1] as IResultControl : null; }
            set {
                int i = _windows.IndexOf(value as Control);
                if (i >= 0)
                    Select(i + 1);
            }
        }

        /// <summary>The windows by their 1-based number, in the order Next Window visits them.</summary>
        public Dictionary<int, IResultControl> NextWindowList {
            get {
                Dictionary<int, IResultControl> list = new Dictionary<int, IResultControl>();
                for (int i = 0; i < _windows.Count; i++)
                    list[i + 1] = _windows[i] as IResultControl;
                return list;
            }
        }

        public void NextWindow() {
            DoNextWindow();
        }

        protected virtual void DoNextWindow() {
            if (_windows.Count > 1)
                SelectedWindow = _selectedWindow % _windows.Count + 1;
        }

        /// <summary>Zoom: the selected window alone fills the view, or all windows show again.</summary>
        public void ZoomWindow() {
            DoZoomWindow();
        }

        protected virtual void DoZoomWindow() {
            _zoomedIn = !_zoomedIn;
        }

        public virtual void Zoom(bool val) {
            if (val != _zoomedIn)
                DoZoomWindow();
        }

        protected virtual void DoLoadDockState() {
        }

        protected virtual void DoSaveDockState() {
        }

        /// <summary>Adds a window to the view shown as a single-layout view.</summary>
        public void AddWindow(Control window) {
            if (window == null || _windows.Contains(window))
                return;
            _windows.Add(window);
            if (!Controls.Contains(window))
                Controls.Add(window);
            SizeLayout();
            if (Visible && IsHandleCreated)
                ConnectWindows();
        }

        /// <summary>Adds a result control, given by its interface, as a window (the control itself).</summary>
        public void AddWindow<T>(T window) where T : IResultControl {
            AddWindow((Control)(object)window);
        }

        public bool FindLayout(string name) {
            Layout layout;
            return name != null && _layouts.TryGetValue(name, out layout) && layout.Complete;
        }

        public void AddLayout(string name, LayoutType type, List<Control> results) {
            List<Control> made = results.FindAll(c => c != null);
            _layouts[name] = new Layout { Type = type, Controls = made, Complete = made.Count == results.Count };
        }

        /// <summary>Shows the controls of the named layout; activeWindow is 1-based.</summary>
        public void ActiveLayout(string name, int activeWindow) {
            Layout layout;
            if (!_layouts.TryGetValue(name, out layout))
                return;
            SuspendLayout();
            foreach (Control c in _windows)
                if (!layout.Controls.Contains(c)) {
                    Controls.Remove(c);
                    (c as ResultControl)?.DoDisconnectEvents();
                }
            _windows.Clear();
            _windows.AddRange(layout.Controls);
            foreach (Control c in _windows) {
                c.Dock = DockStyle.None;
                if (!Controls.Contains(c))
                    Controls.Add(c);
                c.Visible = true;
                // A result shown connects its events and sets up its graph (its Activate).
                (c as ResultControl)?.DoConnectEvents();
            }
            _activeLayoutName = name;
            _selectedWindow = System.Math.Max(1, System.Math.Min(activeWindow, _windows.Count));
            ResumeLayout(false);
            SizeLayout();
        }

        /// <summary>Returns the view to its first window.</summary>
        public void Preset() {
            _selectedWindow = 1;
        }

        /// <summary>Places the shown windows from their DesiredSize, scaled to fill the view.</summary>
        public void SizeLayout() {
            if (_windows.Count == 0)
                return;
            Layout layout = null;
            if (_activeLayoutName != null)
                _layouts.TryGetValue(_activeLayoutName, out layout);
            LayoutType type = layout == null ? LayoutType.Single : layout.Type;
            Size client = ClientSize;
            // With no layout named, several windows stack as the docking manager's saved layout places them, one under another.
            if (_windows.Count == 1) {
                foreach (Control c in _windows)
                    c.Bounds = new Rectangle(Point.Empty, client);
                return;
            }
            if (type == LayoutType.TwoAcross && _windows.Count == 3) {
                // The first two side by side on the top row, the third across the bottom.
                int top = client.Height * System.Math.Max(1, SizeOf(_windows[0], true)) / System.Math.Max(1, SizeOf(_windows[0], true) + SizeOf(_windows[2], true));
                int left = client.Width * System.Math.Max(1, SizeOf(_windows[0], false)) / System.Math.Max(2, SizeOf(_windows[0], false) + SizeOf(_windows[1], false));
                _windows[0].Bounds = new Rectangle(0, 0, left, top);
                _windows[1].Bounds = new Rectangle(left, 0, client.Width - left, top);
                _windows[2].Bounds = new Rectangle(0, top, client.Width, client.Height - top);
                return;
            }
            if (type == LayoutType.Quad && _windows.Count == 4) {
                // Two rows of two, in the order given.
                int half = client.Width / 2, mid = client.Height / 2;
                for (int i = 0; i < 4; i++)
                    _windows[i].Bounds = new Rectangle(i % 2 == 0 ? 0 : half, i < 2 ? 0 : mid, i % 2 == 0 ? half : client.Width - half, i < 2 ? mid : client.Height - mid);
                return;
            }
            // A single or horizontal layout of several results (a graph over its table) stacks them by their desired heights.
            bool stacked = type == LayoutType.Horizontal2 || type == LayoutType.TwoVertical || type == LayoutType.Pyramid
                || type == LayoutType.Single || type == LayoutType.VerticalSplitter || type == LayoutType.Horizontal
                || type == LayoutType.HorizontalSpectrumAndTable || type == LayoutType.HorizontalBargraphSpectrumAndTable || type == LayoutType.Panel
                || type == LayoutType.ResultsWithSettings || type == LayoutType.CombinedGraphSmallMarkerTable
                // a dual layout whose windows each ask for the whole width stacks them too
                || (type == LayoutType.Dual && _windows.TrueForAll(c => SizeOf(c, false) >= client.Width));
            int total = 0;
            foreach (Control c in _windows)
                total += System.Math.Max(1, SizeOf(c, stacked));
            int pos = 0;
            int room = stacked ? client.Height : client.Width;
            for (int i = 0; i < _windows.Count; i++) {
                Control c = _windows[i];
                int len = i == _windows.Count - 1 ? room - pos : room * System.Math.Max(1, SizeOf(c, stacked)) / total;
                c.Bounds = stacked ? new Rectangle(0, pos, client.Width, len) : new Rectangle(pos, 0, len, client.Height);
                pos += len;
            }
        }

        private static int SizeOf(Control c, bool height) {
            ResultControl rc = c as ResultControl;
            Size s = rc != null ? rc.DesiredSize : c.Size;
            return height ? s.Height : s.Width;
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            SizeLayout();
        }
    
        /// <summary>Called each time the view is shown, to set up its results again.</summary>
        protected virtual void Activate() {
        }

        /// <summary>Called each time the view is hidden.</summary>
        protected virtual void InActivate() {
        }

        /// <summary>Takes the drawing resources the view's graphs need before they are shown (none are held here).</summary>
        public virtual void PrepareResources() {
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            InitializeEvents();
            if (Visible)
                ConnectWindows();
        }

        protected override void OnHandleDestroyed(EventArgs e) {
            UnInitializeEvents();
            base.OnHandleDestroyed(e);
        }

        /// <summary>Connects the view's parameter events once it is on screen.</summary>
        protected virtual void InitializeEvents() {
            EventConnectionManager.Connect();
        }

        protected virtual void UnInitializeEvents() {
            EventConnectionManager.Disconnect();
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (Visible)
                Activate();
            else
                InActivate();
            ConnectWindows();
        }

        /// <summary>The result controls of a shown view have their events connected (they take the present results), those of a hidden one disconnected.</summary>
        private void ConnectWindows() {
            foreach (Control c in _windows) {
                ResultControl rc = c as ResultControl;
                // A result that fails as it takes the results is reported, as the host's window thread would.
                try {
                    if (rc != null && Visible && IsHandleCreated)
                        rc.DoConnectEvents();
                    else if (rc != null && !Visible)
                        rc.DoDisconnectEvents();
                } catch (Exception e) {
                    Console.Error.WriteLine("error: connecting " + rc.GetType().Name + ": " + e);
                }
            }
        }
    }
}
