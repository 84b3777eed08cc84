/*
 * Creates one trace result window per trace and adds them to the trace view, then docks a page of
 * them into a rows-by-columns grid chosen by the DisplayLayout parameter. UpdateLayout picks the
 * page holding the selected or active trace, enables docking only for that page, docks in two
 * passes (desired size, then equal shares of the host) and outlines the selected window.
 * DisplayLayout and ActiveTrace changes trigger relayout or reselection except during a state
 * recall. A recall ending, or the control appearing after a deferred change, runs both once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Syncfusion.Windows.Forms.Tools;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.VSA.Display.Views
{
    /// <summary>
    /// Hosts the trace result windows and docks them according to the display layout.
    /// </summary>
    public class VsaTracesResult : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The constructor creates the windows but docks nothing; Initialize must be called
        /// afterwards to lay them out and connect each window to the measurement.
        /// </summary>
        public VsaTracesResult(VsaTraceView view, IDataDictionary data)
        {
            _view = view;
            _data = data;

            InitializeComponent();

            // Both parameters are cast with as and used at once, so the dictionary must hold
            // DisplayLayout as an enum parameter and ActiveTrace as an int parameter.
            _displayLayout = _data[NameStringMeas.DisplayLayout] as IEnumParameter;
            _displayLayout.AfterValueChanged += new EventHandler(_displayLayout_ValueChanged);

            _activeTrace = _data[NameStringTraces.ActiveTrace] as IIntParameter;
            _activeTrace.AfterValueChanged += new EventHandler(_activeTrace_ValueChanged);

            InitializeResults();

            // Reduce Flicker
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        private void InitializeResults()
        {
            lock (m_lock)
            {
                // The trace count is read once here and cached for all later loops, while
                // LimitLayout rereads it from the dictionary.
                _numTraces = (int)_data[NameStringTrace.NumTraces];
                for (int i = 0; i < _numTraces; i++)
                {
                    // Window i serves trace i + 1; VectorResult(i) finds it again through that
                    // 1-based number.
                    VsaTraceResult v = new VsaTraceResult(i + 1);
                    v.Location = new System.Drawing.Point(1, 1);
                    v.Caption = "";
                    // A 1 by 1 placeholder; UpdateLayout sets DesiredSize to the host size or to
                    // zero before docking.
                    v.DesiredSize = new System.Drawing.Size(1, 1);
                    v.Location = new System.Drawing.Point(0, 0);
                    v.Name = "VsaTraceResult" + i;
                    v.NextWindowOrder = i + 1;
                    v.ResultName = "VsaTraceResult" + i;
                    v.Size = v.DesiredSize;
                    v.TabIndex = i;
                    _view.AddWindow(v);
                }
            }
        }

        public void Initialize(IMeasurement theMeas)
        {
            UpdateLayout(_view.SelectedWindow);

            // Connect the trace results to the drawengines
            for (int i = 0; i < _numTraces; i++)
            {
                VectorResult(i).Initialize(theMeas);
            }

            // The recall handlers are attached last, so until Initialize runs, layout and
            // active-trace changes are never suppressed.
            theMeas.ParentApplication.StateRecalling += new EventHandler(OnStateRecalling);
            theMeas.ParentApplication.StateRecalled += new EventHandler(OnStateRecalled);
        }

        /// <summary>
        /// Searches the view's 1-based NextWindowList for the window whose trace number minus one
        /// equals inx0 and returns its list position, or 0 if none matches; for example, if trace
        /// 0's window is third in the list, the result is 3.
        /// </summary>
        public int VectorWindowIndex(int inx0)
        {
            for (int i = 1; i <= _view.NextWindowList.Count; i++)
            {
                VsaTraceResult v = _view.NextWindowList[i] as VsaTraceResult;
                if (v != null && v.Index1 - 1 == inx0)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns null when the trace has no window in the list; the other members here use the
        /// result without a null check, except ShowBorders, so every trace index below _numTraces
        /// is expected to have a window.
        /// </summary>
        public VsaTraceResult VectorResult(int inx0)
        {
            int i = VectorWindowIndex(inx0);
            if (i < 1)
            {
                return null;
            }
            return _view.NextWindowList[i] as VsaTraceResult;
        }

        public DrawEngineCtl[] DrawEngineControls
        {
            get
            {
                // Element i of the array belongs to trace i, whatever the window order in the
                // view.
                DrawEngineCtl[] d = new DrawEngineCtl[_numTraces];
                for (int i = 0; i < d.Length; i++)
                {
                    d[i] = VectorResult(i)._vectorTrace;
                }
                return d;
            }
        }

        public ResultControl[] ResultControls
        {
            get
            {
                ResultControl[] rc = new ResultControl[_numTraces];
                for (int i = 0; i < rc.Length; i++)
                {
                    rc[i] = VectorResult(i);
                }
                return rc;
            }
        }

        /// <summary>
        /// Two rows for DualHorizontal, DualVertical and TripleHorizontal, three for QuadHorizontal
        /// and QuadVertical, one for Single and any other value.
        /// </summary>
        private int Rows(DisplayLayoutType layout)
        {
            switch (layout)
            {
                case DisplayLayoutType.DualHorizontal:
                case DisplayLayoutType.DualVertical:
                case DisplayLayoutType.TripleHorizontal:
                    return 2;
                case DisplayLayoutType.QuadHorizontal:
                case DisplayLayoutType.QuadVertical:
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Together with Rows this gives pane counts of 2 for DualHorizontal, 4 for DualVertical, 6
        /// for TripleHorizontal, 3 for QuadHorizontal, 6 for QuadVertical and 1 otherwise.
        /// </summary>
        private int Columns(DisplayLayoutType layout)
        {
            switch (layout)
            {
                case DisplayLayoutType.DualVertical:
                case DisplayLayoutType.QuadVertical:
                    return 2;
                case DisplayLayoutType.TripleHorizontal:
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Panes fill column by column: with two rows, position 3 is row 1 and, in Column, column
        /// 1.
        /// </summary>
        private int Row(DisplayLayoutType layout, int inx)
        {
            return inx % Rows(layout);
        }

        private int Column(DisplayLayoutType layout, int inx)
        {
            return inx / Rows(layout);
        }

        /// <summary>
        /// pos is relative to the first trace on the current page, so only positions below the
        /// layout's pane count are shown.
        /// </summary>
        private bool IsVisible(DisplayLayoutType layout, int inx)
        {
            return inx >= 0 && inx < Rows(layout) * Columns(layout);
        }

        // Find the control associated with number inx.
        // inx 0 goes to first visible, inx 1 goes to second visible, etc.
        // bVisibleOnly -> only return those that are visible, otherwise continue with invisible
        private int InxVisible(int inx, bool bVisibleOnly)
        {
            // A negative position, or a view without a window list, gives -1.
            if (inx < 0 || _view.NextWindowList == null)
            {
                return -1;
            }
            // Counts visible traces in index order; with visibility false, true, true, inx 1 skips
            // trace 1 and returns trace 2.
            for (int i = 0; i < _numTraces; i++)
            {
                if (VectorResult(i).Visible)
                {
                    if (--inx < 0)
                    {
                        return i;
                    }
                }
            }
            if (bVisibleOnly)
            {
                return -1;
            }
            // Invisible traces continue the count after all visible ones; with visibility true,
            // false, false, inx 2 returns trace 2.
            for (int i = 0; i < _numTraces; i++)
            {
                if (!VectorResult(i).Visible)
                {
                    if (--inx < 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Pushes the flag to every trace window in turn.
        /// </summary>
        bool EnableResize
        {
            set
            {
                for (int i = 0; i < _numTraces; i++)
                {
                    VsaTraceResult v = VectorResult(i);
                    v.EnableResize = value;
                }
            }
        }

        bool EnableOutline
        {
            set
            {
                for (int i = 0; i < _numTraces; i++)
                {
                    VsaTraceResult v = VectorResult(i);
                    v.EnableOutline = value;
                }
            }
        }

        /// <summary>
        /// Clears the outline on every trace window before re-docking; ShowBorders restores it
        /// afterwards on the selected window alone.
        /// </summary>
        private void HideBorders()
        {
            for (int j = 0; j < _numTraces; j++)
            {
                VsaTraceResult v = VectorResult(j);
                v.HideOutline();
            }
        }

        private void ShowBorders(int selectedWindow)
        {
            // Check first if we're ZOOMED
            VsaTraceResult v = VectorResult(selectedWindow - 1);
            // selectedWindow - 1 is used as a 0-based trace index; no outline is drawn while the
            // view is zoomed, or when that trace has no window or its window is hidden.
            if (_view.IsZoomed || v == null || !v.Visible)
            {
                return;
            }

            IResultControl rc = v as IResultControl;
            if (rc != null)
            {
                rc.ShowOutline();
            }
        }

        private void DebugVisible(string title)
        {
            // Debug output goes straight to the console.
            Console.Write("+++ {0}, Visible", title);
            for (int i = 0; i < _numTraces; i++)
            {
                Console.Write(" {0}", VectorResult(i).Visible);
            }
            Console.WriteLine();
        }

        private void DebugPosition(string title)
        {
            Console.WriteLine("+++ {0}, Window {1}, {2}", title, Location, Size);
            for (int i = 0; i < _numTraces; i++)
            {
                VsaTraceResult v = VectorResult(i);
                Console.WriteLine("  {0} {1}, {2}, Visible {3}",
                    i, v.Location, v.Size, v.Visible);
            }
        }

        // Docking
        private void SetEnableDocking(VsaTraceResult vector, bool enable)
        {
            // Under the WPF presentation the docking manager is bypassed, and window visibility is
            // left as it is.
            if (VxaUxaUtil.IsWpfPresentation())
            {
                return;
            }

            _dockingManager.SetEnableDocking(vector, enable);
            if (enable)
            {
                // Label letters follow the 1-based trace number: 1 gives Trace A, 2 gives Trace B.
                _dockingManager.SetDockLabel(vector, $"Trace {(char)('A' + vector.Index1 - 1)}");
            }
            // Keeping Visible equal to the docking state matters because DockControl maps pane
            // positions to traces through InxVisible, which counts visible windows.
            if (vector.Visible != enable)
            {
                vector.Visible = enable;
            }
        }

        private void DockControl(int inxCtl, int inxParent, DockingStyle dockStyle)
        {
            DockControl(inxCtl, inxParent, dockStyle, -1);
        }

        private void DockControl(int inxCtl, int inxParent, DockingStyle dockStyle, int nSize)
        {
            // inxCtl and inxParent are positions among visible windows, not trace indexes; a
            // control position with no visible window is skipped without docking anything.
            int inx1 = InxVisible(inxCtl, true);
            if (inx1 < 0)
            {
                return;
            }
            VsaTraceResult v1 = VectorResult(inx1);

            // A parent position of -1 docks against this host control.
            Control c2 = this;
            int inx2 = InxVisible(inxParent, true);
            if (inx2 >= 0)
            {
                c2 = VectorResult(inx2);
            }
            else
                if (inxParent >= 0)
            {
                // A parent position that was given but has no visible window falls back to the
                // host, docked at the top whatever style was asked for.
                dockStyle = DockingStyle.Top;
            }

            // A negative size means the window's DesiredSize: its width for Left or Right docking,
            // its height for every other style.
            if (nSize < 0)
            {
                nSize = v1.DesiredSize.Height;
                if (dockStyle == DockingStyle.Left || dockStyle == DockingStyle.Right)
                {
                    nSize = v1.DesiredSize.Width;
                }
            }

            _dockingManager.DockControl(v1, c2, dockStyle, nSize);
        }

        private int PixelExtra(int nControls)
        {
            // A negative count reserves no pixels.
            if (nControls < 0)
            {
                return 0;
            }
            // The border term is zero, so the extra pixels are only the splitters between
            // controls; with a 4-pixel splitter and 3 controls that is 4 times 2, or 8.
            int nBorder = _dockingManager.PaintBorders ? 1 : 0;
            nBorder = 0;
            return (2 * nBorder * nControls) + (_dockingManager.SplitterWidth * (nControls - 1));
        }

        private int PixelTrace(int sizeWindow, int nControls)
        {
            // Equal share per control after the splitters, rounded down; height 600, 2 controls
            // and a 4-pixel splitter give (600 - 4) / 2 = 298. Callers here pass counts of 1, 2 or
            // 3.
            return (sizeWindow - PixelExtra(nControls)) / nControls;
        }

        /// <summary>
        /// The first pass docks each visible position at its desired size against the host or an
        /// earlier docked position; the second pass re-docks the same positions at equal shares of
        /// the host's width and height. Docking updates must already be locked, as UpdateLayout
        /// does, because this unlocks them between the passes.
        /// </summary>
        private void DockControls(DisplayLayoutType layout)
        {
            switch (layout)
            {
                case DisplayLayoutType.QuadHorizontal:
                    DockControl(0, -1, DockingStyle.Left);
                    // Both remaining positions dock below position 0, matching this layout's three
                    // rows in one column.
                    DockControl(2, 0, DockingStyle.Bottom);
                    DockControl(1, 0, DockingStyle.Bottom);
                    break;

                case DisplayLayoutType.QuadVertical:
                    // Positions 0 and 3 head the two columns; 2 and 1 dock below 0 and 5 and 4
                    // below 3, matching three rows by two columns filled column by column.
                    DockControl(0, -1, DockingStyle.Left);
                    DockControl(3, -1, DockingStyle.Right);
                    DockControl(2, 0, DockingStyle.Bottom);
                    DockControl(5, 3, DockingStyle.Bottom);
                    DockControl(1, 0, DockingStyle.Bottom);
                    DockControl(4, 3, DockingStyle.Bottom);
                    break;

                case DisplayLayoutType.TripleHorizontal:
                    // Positions 0 and 1 form the first column; even positions then dock to the
                    // right of 0 and odd ones to the right of 1, in keeping with column-by-column
                    // filling.
                    DockControl(1, -1, DockingStyle.Bottom);
                    DockControl(0, -1, DockingStyle.Top);
                    DockControl(5, 1, DockingStyle.Right);
                    DockControl(4, 0, DockingStyle.Right);
                    DockControl(3, 1, DockingStyle.Right);
                    DockControl(2, 0, DockingStyle.Right);
                    break;

                case DisplayLayoutType.DualVertical:
                    DockControl(1, -1, DockingStyle.Bottom);
                    DockControl(0, -1, DockingStyle.Top);
                    DockControl(3, 1, DockingStyle.Right);
                    DockControl(2, 0, DockingStyle.Right);
                    break;

                case DisplayLayoutType.DualHorizontal:
                    DockControl(1, -1, DockingStyle.Bottom);
                    DockControl(0, -1, DockingStyle.Top);
                    break;

                default:
                    // Single, and any layout not listed, docks only the first visible position
                    // against the host.
                    DockControl(0, -1, DockingStyle.Bottom);
                    break;
            }
            _dockingManager.ShowCaption = false;
            _dockingManager.DockToFill = true;
            // Pairs with LockDockPanelsUpdate in UpdateLayout; the equal-size pass below runs with
            // updates unlocked.
            _dockingManager.UnlockDockPanelsUpdate();

            // Set equal sizes
            int sizeTrace;
            switch (layout)
            {
                // Layouts without a sizing case, such as Single, keep their first-pass sizes.
                default:
                    return;

                case DisplayLayoutType.DualHorizontal:
                    // The two rows share the host height equally.
                    sizeTrace = PixelTrace(Height, 2);
                    DockControl(1, -1, DockingStyle.Bottom, sizeTrace);
                    DockControl(0, -1, DockingStyle.Top, sizeTrace);
                    _dockingManager.ShowCaption = false;
                    _dockingManager.DockToFill = true;
                    return;

                case DisplayLayoutType.QuadHorizontal:
                    {
                        int sizeTraceH = PixelTrace(Height, 3);
                        // With one column PixelExtra is zero, so position 0 gets the full host
                        // width.
                        int sizeTraceW = PixelTrace(Width, 1);
                        DockControl(0, -1, DockingStyle.Left, sizeTraceW);
                        DockControl(2, 0, DockingStyle.Bottom, sizeTraceH);
                        DockControl(1, 0, DockingStyle.Bottom, sizeTraceH);
                        _dockingManager.ShowCaption = false;
                        _dockingManager.DockToFill = true;
                        return;
                    }

                case DisplayLayoutType.DualVertical:
                    {
                        int sizeTraceH = PixelTrace(Height, 2);
                        int sizeTraceW = PixelTrace(Width, 2);
                        DockControl(1, -1, DockingStyle.Bottom, sizeTraceH);
                        DockControl(0, -1, DockingStyle.Top, sizeTraceH);
                        DockControl(3, 1, DockingStyle.Right, sizeTraceW);
                        DockControl(2, 0, DockingStyle.Right, sizeTraceW);
                        _dockingManager.ShowCaption = false;
                        _dockingManager.DockToFill = true;
                        return;
                    }

                case DisplayLayoutType.TripleHorizontal:
                    {
                        // Two rows by three columns: the height is split in two and the width in
                        // three.
                        int sizeTraceH = PixelTrace(Height, 2);
                        int sizeTraceW = PixelTrace(Width, 3);
                        DockControl(1, -1, DockingStyle.Bottom, sizeTraceH);
                        DockControl(0, -1, DockingStyle.Top, sizeTraceH);
                        DockControl(5, 1, DockingStyle.Right, sizeTraceW);
                        DockControl(4, 0, DockingStyle.Right, sizeTraceW);
                        DockControl(3, 1, DockingStyle.Right, sizeTraceW);
                        DockControl(2, 0, DockingStyle.Right, sizeTraceW);
                        _dockingManager.ShowCaption = false;
                        _dockingManager.DockToFill = true;
                        return;
                    }

                case DisplayLayoutType.QuadVertical:
                    {
                        // Three rows by two columns; sizeTrace holds the row height here.
                        sizeTrace = PixelTrace(Height, 3);
                        int sizeTraceW = PixelTrace(Width, 2);

                        DockControl(0, -1, DockingStyle.Left, sizeTraceW);
                        DockControl(3, -1, DockingStyle.Right, sizeTraceW);
                        DockControl(2, 0, DockingStyle.Bottom, sizeTrace);
                        DockControl(5, 3, DockingStyle.Bottom, sizeTrace);
                        DockControl(1, 0, DockingStyle.Bottom, sizeTrace);
                        DockControl(4, 3, DockingStyle.Bottom, sizeTrace);
                        _dockingManager.ShowCaption = false;
                        _dockingManager.DockToFill = true;
                        return;
                    }

            }
        }

        /// <summary>
        /// Keeps the requested layout if its pane count fits the current trace count; otherwise it
        /// steps through enum values downward from QuadVertical, returns the first whose pane count
        /// fits and falls back to Single, so the result depends on the numeric order of
        /// DisplayLayoutType.
        /// </summary>
        private DisplayLayoutType LimitLayout(DisplayLayoutType layout)
        {
            int nTraces = (int)_data[NameStringTrace.NumTraces];
            if (Rows(layout) * Columns(layout) <= nTraces)
            {
                return layout;
            }
            for (DisplayLayoutType lt = DisplayLayoutType.QuadVertical; lt >= DisplayLayoutType.Single; --lt)
            {
                if (Rows(lt) * Columns(lt) <= nTraces)
                {
                    return lt;
                }
            }
            return DisplayLayoutType.Single;
        }

        public void UpdateLayout(int selectedWindow)
        {
            // Under the WPF presentation no docking layout is done here.
            if (VxaUxaUtil.IsWpfPresentation())
            {
                return;
            }

            // While hidden the layout is only marked stale; OnVisibleChanged runs it once the
            // control is shown.
            if (!Visible)
            {
                _isRefresh = true;
                return;
            }
            // Skipped during a state recall; OnStateRecalled lays out once after the recall ends.
            if (_isStateRecall)
            {
                return;
            }

            // The layout work is handed to ControlsHelper.SafeBeginInvoke on this control, and the
            // lock keeps it from interleaving with window creation or another layout pass.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            { 

            lock (m_lock)
            {
                _isRefresh = false;
                // Start with desired layout
                DisplayLayoutType layout = LimitLayout((DisplayLayoutType)_displayLayout.Value);
                if (_view.IsZoomed)
                {
                    // A zoomed view shows a single pane.
                    layout = DisplayLayoutType.Single;
                }
                int row = Rows(layout);
                int col = Columns(layout);
                int paneCount = row * col;

                // Start counting traces from this one
                int trace1 = VectorWindowIndex(selectedWindow - 1) - 1;
                // trace1 is the selected window's list position minus one, used as a 0-based trace
                // index; when selectedWindow - 1 names no trace window, the 1-based active trace
                // supplies it instead.
                if (trace1 < 0)
                {
                    trace1 = _activeTrace.Value - 1;
                }

                // Calc 1st to visible based on trace1 position
                int inxStart = trace1 / paneCount * paneCount;

                // Limit first visible control to a row boundary
                if (inxStart > _numTraces - paneCount)
                {
                    // Pages start at multiples of the pane count and are then clamped so the last
                    // page stays full; with 6 traces, 4 panes and trace1 5, 5 / 4 * 4 = 4 is
                    // pulled back to 6 - 4 = 2, showing traces 2 to 5.
                    inxStart = _numTraces - paneCount;
                }
                if (inxStart < 0)
                {
                    // With fewer traces than panes the clamp goes negative, and the page then
                    // starts at trace 0.
                    inxStart = 0;
                }

                // Undock controls
                HideBorders();
                // Docking updates stay locked while windows are enabled and first docked;
                // DockControls unlocks them.
                _dockingManager.LockDockPanelsUpdate();

                // Set desired size for each control
                for (int i = 0; i < _numTraces; i++)
                {
                    // Get relative position where first visible is at 0
                    int pos = i - inxStart;
                    bool isVisible = IsVisible(layout, pos);
                    VsaTraceResult v = VectorResult(i);
                    if (isVisible)
                    {
                        // Visible windows start at the full host size for the first docking pass
                        // before the equal-size pass resizes them; hidden ones get zero.
                        v.DesiredSize = new System.Drawing.Size(Size.Width, Size.Height);
                    }
                    else
                    {
                        v.DesiredSize = new System.Drawing.Size(0, 0);
                    }
                    // This also sets each window's Visible, which DockControls relies on to map
                    // pane positions to traces.
                    SetEnableDocking(v, isVisible);
                }

                // Change visible states based on layout
                DockControls(layout);

                // Make sure selected graticule has a border around it
                ShowBorders(selectedWindow);
            }
            }));
        }

        public void SetActiveTrace(int inx)
        {
            // Assigns only on a real change, so a repeated value never reaches the parameter or
            // its AfterValueChanged handler.
            if (_activeTrace.Value != inx)
            {
                _activeTrace.Value = inx;
            }
        }

        private delegate void DelegateNoParm();

        private void DoActiveTrace()
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
           {
               // Maps the 1-based active trace to its window list position and selects that
               // window; a trace without a window gives position 0 and leaves the selection
               // unchanged.
               int sel = VectorWindowIndex(_activeTrace.Value - 1);
               if (sel > 0)
               {
                   _view.SelectedWindow = sel;
               }
           }));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Runs the layout that was deferred while hidden, then reselects the active trace.
            if (Visible && _isRefresh)
            {
                _isRefresh = false;
                UpdateLayout(_view.SelectedWindow);
                DoActiveTrace();
            }
        }

        /// <summary>
        /// Background erasing is skipped; together with AllPaintingInWmPaint, set in the
        /// constructor, this reduces flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        private void _displayLayout_ValueChanged(object sender, EventArgs e)
        {
            if (_isStateRecall)
            {
                return;
            }
            UpdateLayout(_view.SelectedWindow);
        }

        private void _activeTrace_ValueChanged(object sender, EventArgs e)
        {
            if (_isStateRecall)
            {
                return;
            }
            // Reselects only when the current window is a trace window showing a different trace;
            // for any other current window nothing happens.
            VsaTraceResult v = _view.CurrentWindow as VsaTraceResult;
            if (v != null && v.Index1 != _activeTrace.Value)
            {
                DoActiveTrace();
            }
        }

        private void OnStateRecalling(object sender, EventArgs e)
        {
            // While set, layout and active-trace change notifications are ignored, so a recall
            // that changes several parameters does not relayout for each one.
            _isStateRecall = true;
        }

        private void OnStateRecalled(object sender, EventArgs e)
        {
            _isStateRecall = false;
            // One layout pass and one reselection cover every change made during the recall.
            UpdateLayout(_view.SelectedWindow);
            DoActiveTrace();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VsaTracesResult));
            this._dockingManager = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.HostControl = this;
            // 
            // VsaTracesResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VsaTracesResult";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Data member

        /// <summary>
        /// Serializes window creation in InitializeResults with layout passes in UpdateLayout.
        /// </summary>
        object m_lock = new object();

        VsaTraceView _view;

        IDataDictionary _data;
        /// <summary>
        /// True between the application's StateRecalling and StateRecalled events.
        /// </summary>
        private bool _isStateRecall;
        IEnumParameter _displayLayout;
        IIntParameter _activeTrace;

        /// <summary>
        /// Trace count cached at construction, used by the window loops and the paging arithmetic.
        /// </summary>
        int _numTraces;

        /// <summary>
        /// Set when UpdateLayout is called while hidden; cleared when a layout pass runs.
        /// </summary>
        bool _isRefresh;
        #endregion

        #region private and protected member variables

        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Tools.DockingManager _dockingManager;

        #endregion
    }
}
