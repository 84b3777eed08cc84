/*
 * Shows one row per marker in a virtual-mode DataGridView docked at the bottom of the display,
 * building each cell's text on demand from the measurement's marker views. The grid stores no
 * values: CellValueNeeded asks CellText to format the marker's number, mode, trace, X, Y and
 * band-function readings, then CellFormatting and CellPainting add the selected-marker highlight,
 * trace colors and the delta tag. Marker update and position events are subscribed when the grid
 * becomes visible and dropped when it is hidden; their handlers queue work through SafeBeginInvoke
 * and call UpdateCellValue to refresh cells. When a row's visibility flips, OnTblDockSizeChange is
 * raised so the host can re-read TblDockSize. Initialize must supply the measurement before
 * Markers resolves; until then every cell is blank.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Agilent.SA.Measurements.VSA.MarkersInterop;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.Vsa.Util;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Syncfusion.Windows.Forms.Tools;

namespace Agilent.SA.Measurements.VSA.Display.Views
{
    using SystemColors = System.Drawing.SystemColors;
    [DesignerCategory("")]
    public class VsaMkrTableResult : ResultControl, ITableDockControl
    {
        /// <summary>
        /// The numeric values double as grid column indexes in InitializeColumns, CellText and the
        /// formatting and painting handlers, so reordering members reorders the columns everywhere;
        /// _mkrTableGrid_Resize refers to X by the literal index 3.
        /// </summary>
        private enum MkrColumn
        {
            Number,
            Mode,
            Trace,
            X,
            Y,
            FuncName
            , FuncWidth
            , FuncValue
        }

        private delegate void DelegateNoParm();
        private delegate void DelegateIntParm(int value);

        /// <summary>
        /// Prefixes the reference marker number in the Mode column, so a delta marker referenced to
        /// marker 1 shows "Δ1".
        /// </summary>
        private const char Char_Delta = '\u0394';
        /// <summary>
        /// Drawn at the left edge of the X, Y and function-value cells of delta markers by
        /// _mkrTableGrid_CellPainting.
        /// </summary>
        private const string Group_Delta = "(\u0394)";

        private IDataDictionary _data;
        private IVsaMeasurementBase _meas;

        /// <summary>
        /// Indexed by trace number minus one in _mkrTableGrid_CellFormatting, so trace 1 takes the
        /// first entry; trace numbers outside 1 to 6 keep the cell's default text color.
        /// </summary>
        private System.Drawing.Color[] _traceColors = new System.Drawing.Color[] {
            Color.FromArgb(0xFF, 0xFF, 0x00),       // Yellow
            Color.FromArgb(0x00, 0xFF, 0xFF),       // Cyan
            Color.FromArgb(0xFF, 0x00, 0xFF),       // Magenta
            Color.FromArgb(0x00, 0xFF, 0x7F),       // Spring Green (adjusted for Marker readability)
            Color.FromArgb(0xFF, 0x00, 0x5F),       // Hot Pink (adjusted for Marker readability)
            Color.FromArgb(0x5F, 0x00, 0xFF)       // Violet2 (adjusted for Marker readability)
        };

        /// <summary>
        /// Resolved and cached by the Markers property on first use; stays null until Initialize
        /// has supplied a measurement.
        /// </summary>
        private IMarkerViewList _markers;
        /// <summary>
        /// Keeps ConnectMarkerViewEvents and DisconnectMarkerViewEvents from subscribing twice or
        /// removing handlers that were never added.
        /// </summary>
        private bool _isEventsConnected;
        /// <summary>
        /// True only while the all-off handler hides the rows, so TblDockSize does not queue
        /// UpdateMarkers, which could show rows again while the table collapses.
        /// </summary>
        private bool _isAllOffMarkers;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView _mkrTableGrid;
        /// <summary>
        /// Row whose number cell was last painted lime; -1 means none yet. UpdateSelect repaints
        /// this row so the old highlight is cleared.
        /// </summary>
        private int _lastPaintSelected = -1;

        public VsaMkrTableResult(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            InitializeTable();
        }

        /// <summary>
        /// Lazily casts the measurement's marker list; if the cast yields null nothing is cached,
        /// so the next access tries again.
        /// </summary>
        private IMarkerViewList Markers
        {
            get
            {
                if (_markers == null && _meas != null)
                {
                    _markers = _meas.Markers as IMarkerViewList;
                }
                return _markers;
            }
        }

        private DataGridView Grid
        {
            get
            {
                return _mkrTableGrid;
            }
        }

        /// <summary>
        /// Making selection colors equal to the normal colors keeps a selected cell looking like
        /// any other, so cell selection is never visible.
        /// </summary>
        private void SetColors(DataGridViewCellStyle style, System.Drawing.Color foreColor, System.Drawing.Color backColor)
        {
            style.BackColor = backColor;
            style.ForeColor = foreColor;
            style.SelectionForeColor = style.ForeColor;
            style.SelectionBackColor = style.BackColor;
        }
        /// <summary>
        /// Applies the shared column look: white bold 12-point text on black, centered and not
        /// sortable. Callers override colors and alignment afterwards.
        /// </summary>
        private void InitColumn(DataGridViewColumn column, string name, int width)
        {
            var style = column.DefaultCellStyle;
            SetColors(style, System.Drawing.Color.White, System.Drawing.Color.Black);
            style.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Name = name;
            column.HeaderText = name;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            column.Width = width;
        }

        private void InitializeColumns()
        {
            DataGridView grid = _mkrTableGrid;
            // Eight columns, one for each MkrColumn member.
            grid.ColumnCount = 8;

            DataGridViewColumn column;
            // The marker number column uses black text on light gray, right-aligned, replacing the
            // defaults InitColumn just set.
            column = grid.Columns[(int)MkrColumn.Number]; InitColumn(column, "MKR", 30); SetColors(column.DefaultCellStyle, Color.Black, Color.FromArgb(0xE0, 0xE0, 0xE0)); column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            column = grid.Columns[(int)MkrColumn.Mode]; InitColumn(column, "MODE", 38);
            column = grid.Columns[(int)MkrColumn.Trace]; InitColumn(column, "TRC", 28);
            column = grid.Columns[(int)MkrColumn.X]; InitColumn(column, "X", 200); column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            column = grid.Columns[(int)MkrColumn.Y]; InitColumn(column, "Y", 220); column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            column = grid.Columns[(int)MkrColumn.FuncName];
            // Same face and size as the other columns, but regular instead of bold.
            InitColumn(column, "FUNCTION", 65); column.DefaultCellStyle.Font = new System.Drawing.Font(column.DefaultCellStyle.Font, FontStyle.Regular);
            column = grid.Columns[(int)MkrColumn.FuncWidth]; InitColumn(column, "FUNCTION WIDTH", 110); column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            column = grid.Columns[(int)MkrColumn.FuncValue]; InitColumn(column, "FUNCTION VALUE", 163); column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
        private void InitializeRows()
        {
            DataGridView grid = _mkrTableGrid;

            // One row per marker the data dictionary reports. Rows are never added or removed
            // later; UpdateMarker only hides or shows them.
            int maxMarkers = (int)_data[NameStringMarker.NumMarkers];
            for (int i = 0; i < maxMarkers; i++)
            {
                grid.Rows.Add();
                DataGridViewRow row = grid.Rows[i];
                Font font = grid.Columns[0].DefaultCellStyle.Font;
                // Row height is two pixels less than the line height of the first column's bold
                // 12-point font.
                row.Height = font.Height - 2;
            }
        }

        private void InitializeTable()
        {
            var dgView = _mkrTableGrid;

            // DataGridView Setup
            dgView.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            dgView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dgView.GridColor = SystemColors.ActiveBorder;
            dgView.RowHeadersVisible = false;
            dgView.BackgroundColor = Color.Gray;
            dgView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgView.MultiSelect = false;
            dgView.ScrollBars = ScrollBars.None;

            // Column Header Setup
            dgView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            dgView.EnableHeadersVisualStyles = false;
            dgView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgView.AllowUserToOrderColumns = false;

            // Column Header Style
            var columnHeaderStyle = dgView.ColumnHeadersDefaultCellStyle;
            columnHeaderStyle.BackColor = Color.White;
            columnHeaderStyle.ForeColor = Color.Black;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            columnHeaderStyle.Padding = Padding.Empty;
            columnHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                              FontStyle.Regular, GraphicsUnit.Point);
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Header height is 3 pixels plus the font height plus two 3D borders; for example, a
            // 13-pixel font and 2-pixel borders give 3 + 13 + 4 = 20.
            dgView.ColumnHeadersHeight = (int)(3 + columnHeaderStyle.Font.GetHeight() + 2 * SystemInformation.Border3DSize.Height);
            dgView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // In virtual mode the grid asks _mkrTableGrid_CellValueNeeded for every cell it
            // displays.
            dgView.VirtualMode = true;

            InitializeColumns();
            InitializeRows();

            _mkrTableGrid.Resize += _mkrTableGrid_Resize;

            // These dictionary subscriptions last for the control's lifetime and are removed in
            // Dispose.
            ConnectEvents();
        }

        /// <summary>
        /// Must run before any marker data can appear. Once Markers has cached a list, a later call
        /// with another measurement does not replace it.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            _meas = theMeas as IVsaMeasurementBase;
        }

        /// <summary>
        /// Subscribes to changes of the selected-marker parameter and to the all-off action.
        /// InitializeTable calls it once, and Dispose removes both handlers.
        /// </summary>
        public void ConnectEvents()
        {
            ((_data[NameStringMarker.SelectedMarker] as Keysight.SA.Data.IParameter) as Keysight.SA.Data.IDataObject).AfterValueChanged += new EventHandler(SelectedMarker_ValueChanged);
            (_data[NameStringMarker.AllOffMarker] as VsaImmediateAction).OnAction += new VsaImmediateAction.ActionEventHandler(AllOffMarkers_OnAction);
        }

        /// <summary>
        /// Subscribes to both events of every marker view. Needs a resolved Markers list, since the
        /// loops read Markers.Length.
        /// </summary>
        private void ConnectMarkerViewEvents()
        {
            if (_isEventsConnected)
                return;
            for (int i = 0; i < this.Markers.Length; i++)
                Markers[i].OnUpdateMarker += OnUpdateMarker;
            for (int i = 0; i < this.Markers.Length; i++)
                Markers[i].OnUpdateMarkerPosition += OnUpdateMarkerPosition;
            _isEventsConnected = true;
        }
        /// <summary>
        /// Mirror of ConnectMarkerViewEvents: it removes the same handlers from the same marker
        /// views.
        /// </summary>
        private void DisconnectMarkerViewEvents()
        {
            if (!_isEventsConnected)
                return;
            for (int i = 0; i < this.Markers.Length; i++)
                Markers[i].OnUpdateMarker -= OnUpdateMarker;
            for (int i = 0; i < this.Markers.Length; i++)
                Markers[i].OnUpdateMarkerPosition -= OnUpdateMarkerPosition;
            _isEventsConnected = false;
        }


        /// <summary>
        /// Raised with no arguments by HeightChanged.
        /// </summary>
        public event TblDockSizeChangeHandler OnTblDockSizeChange;
        public DockingStyle TblDockStyle { get { return DockingStyle.Bottom; } }
        public string TblDockLabel { get { return "Marker Table"; } }
        /// <summary>
        /// Removes the horizontal scroll bar height less one pixel from the grid's preferred
        /// height; for example, 120 with a 17-pixel scroll bar gives 120 - 16 = 104.
        /// </summary>
        private int PreferredHeight
        {
            get
            {
                Size size = _mkrTableGrid.PreferredSize;
                size.Width -= SystemInformation.VerticalScrollBarWidth - 2;
                size.Height -= SystemInformation.HorizontalScrollBarHeight - 1;
                return size.Height;
            }
        }

        public int TblDockSize
        {
            get
            {
                // If all off, we already set in the event handler
                // If the desired size was set by height changed event handler (due to easy measurement being off below amp), don't touch it.
                if (!_isAllOffMarkers)      // Only update it if all the markers are not off.  Because updates could come in from someplace else after we set it to zero for all off.
                    UpdateMarkers();
                return PreferredHeight;
            }
        }

        /// <summary>
        /// Only the number and trace columns are restyled. SelectedMarkerValue is 1-based, so
        /// marker 2 being selected paints row 1 lime.
        /// </summary>
        private void _mkrTableGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            switch (e.ColumnIndex)
            {
            case (int) MkrColumn.Number:    // Marker Number
                if (Markers != null && e.RowIndex == Markers.SelectedMarkerValue - 1)
                {
                    _lastPaintSelected = e.RowIndex;
                    e.CellStyle.BackColor = Color.Lime;
                    e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                }
                break;

            case (int) MkrColumn.Trace:    // Trace
                int traceNum = 0;
                // The value is the text from CellText, so hidden markers give "" and TryParse
                // leaves the style unchanged.
                if (int.TryParse(e.Value.ToString(), out traceNum))
                {
                    Color color = e.CellStyle.ForeColor; // Return current color as default.
                    if (traceNum > 0 && traceNum <= _traceColors.Length)
                    {
                        color = _traceColors[traceNum - 1];
                    }
                    e.CellStyle.ForeColor = color;
                    e.CellStyle.SelectionForeColor = color;
                }
                break;
            }
        }

        /// <summary>
        /// For delta markers, the X, Y and function-value cells are drawn by hand: the delta tag at
        /// the left, the value right-aligned, both centered vertically. If they don't fit together,
        /// the default painting runs.
        /// </summary>
        private void _mkrTableGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (Markers == null || e.RowIndex < 0 || e.RowIndex >= Markers.Length)
                return;
            IMarkerView marker = Markers[e.RowIndex];
            if (marker == null)
                return;

            DataGridView table = sender as DataGridView;
            if (table == null)
                return;

            switch (e.ColumnIndex)
            {
            case (int) MkrColumn.X: case (int) MkrColumn.Y: case (int) MkrColumn.FuncValue:
                string value = e.Value.ToString();
                if (marker.ModeValue == MarkerMode.Delta && value.Length > 0)
                {
                    Graphics g = e.Graphics;
                    // The sum of both measured text widths; for example, a 150-pixel value and a
                    // 25-pixel tag need 175 pixels.
                    int requiredWidth = (int)(g.MeasureString(value, e.CellStyle.Font).Width + g.MeasureString(Group_Delta, e.CellStyle.Font).Width);
                    if (requiredWidth <= e.CellBounds.Width)
                    {
                        e.PaintBackground(e.ClipBounds, false);
                        SizeF ds = g.MeasureString(value, e.CellStyle.Font);
                        // The right-aligned start is truncated to whole pixels; a right edge of
                        // 400 and a text width of 120.5 give 278.
                        float dx = (int)(e.CellBounds.Right - 1 - ds.Width);

                        using (Brush textBrush = new SolidBrush(e.CellStyle.ForeColor))
                        {
                            int eHeight = e.CellStyle.Font.Height;
                            int cHeight = e.CellBounds.Height;
                            // Centers one font height in the cell; a 20-pixel cell with an
                            // 18-pixel font starts 1 pixel down.
                            int dy = e.CellBounds.Y + (cHeight - eHeight) / 2;
                            g.DrawString(Group_Delta, e.CellStyle.Font, textBrush, e.CellBounds.X + 1, dy);
                            g.DrawString(value, e.CellStyle.Font, textBrush, dx, dy);
                        }
                        // Suppresses the default painting, which would draw the value a second
                        // time.
                        e.Handled = true;
                    }
                }
                break;
            }
        }


        private string XFormat(double value, double resolution, string unit)
        {
            return StringUtil.Format_Decimal(value, resolution, unit, 20);
        }
        /// <summary>
        /// isShort is true when the Y cell shows real and imaginary parts, so each part gets the
        /// argument 4 instead of 5.
        /// </summary>
        private string YFormat(double value, string unit, bool isShort)
        {
            // Units that IsDbUnit accepts use NoMpyUnit; all other units use AllMpyUnit.
            string[] units = TraceViewBase.IsDbUnit(unit) ? StringUtil.NoMpyUnit : StringUtil.AllMpyUnit;
            return StringUtil.Format_Decimal(value, 0d, units, unit, isShort ? 4 : 5);    // Pass 15.0 for resolution to drop to dBm.  Pass 0.0 for resolution to keep dBm.
        }
        private string YFormat(double value, string unit)
        {
            return YFormat(value, unit, false);
        }

        /// <summary>
        /// The only source of cell text, and it reads marker state only, never the grid. It returns
        /// "" for rows out of range, for missing markers, and for every column except the number
        /// when the marker is hidden.
        /// </summary>
        private string CellText(int column, int row)
        {
            if (Markers == null || row < 0 || row >= Markers.Length)
                return "";

            IMarkerView marker = Markers[row];
            if (marker == null || (!marker.IsVisible && column != 0))
                return "";

            switch (column)
            {
            case (int) MkrColumn.Number:
                // Rows are 0-based and markers are numbered from 1, so row 0 shows "1".
                return (row+1).ToString();
            case (int) MkrColumn.Mode:
                // Normal mode, and any mode this switch does not list, falls through to "N".
                switch (marker.ModeValue)
                {
                case MarkerMode.Normal:
                    break;
                case MarkerMode.Delta:
                    return Char_Delta + marker.RefValue.ToString();
                case MarkerMode.Fixed:
                    return "F";
                }
                return "N";
            case (int) MkrColumn.Trace:
                return marker.TraceNumValue.ToString();
            case (int) MkrColumn.X:
                {
                    string text = "";
                    // A Z value, when present, comes first, two spaces before the X value.
                    if (marker.IsZ)
                    {
                        text += XFormat(marker.ZRelative, marker.ZResolution, marker.ZUnit);
                        text += "  ";
                    }
                    return text + XFormat(marker.XRelative, marker.XDataResolution, marker.XUnit);
                }
            case (int) MkrColumn.Y:
                {
                    // The imaginary part is appended after two spaces, and both parts use the
                    // short format.
                    bool isShort = marker.IsYImag;
                    string text = YFormat(marker.YRelative, marker.YRelativeUnit, isShort);
                    if (marker.IsYImag)
                    {
                        text += "  ";
                        text += YFormat(marker.YImagRelative, marker.YRelativeUnit, isShort);
                    }
                    return text;
                }
            case (int) MkrColumn.FuncName:
                // Only power and density have names; Off and any other type leave the cell blank.
                switch (marker.CalcBandTypeValue)
                {
                case MarkerBandType.Power: return "Power";
                case MarkerBandType.Density: return "Density";
                default: return "";
                }
            case (int) MkrColumn.FuncWidth:
                if (marker.CalcBandTypeValue == MarkerBandType.Off)
                    return "";
                return XFormat(marker.BandSpanValue, marker.XDataResolution, marker.XUnit);
            case (int) MkrColumn.FuncValue:
                {
                    if (marker.CalcBandTypeValue == MarkerBandType.Off)
                        return "";
                    double value;
                    string unit;
                    // The band power result is looked up with the row index used as the marker
                    // index.
                    marker.Trace.CustomInfo.BndPwrResultAt((short)row, out value, out unit);
                    return YFormat(value, unit);
                }
            default:
                return "";
            }
        }

        private void _mkrTableGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            string text = CellText(e.ColumnIndex, e.RowIndex);   // Call the independent routine so we don't access the table while it's disposing
            e.Value = text;

            // Saving this off in the Tag because we don't get the Value from the control when we call _mkrTableGrid.UpdateCellValue() to force a repaint.
            DataGridView grid = _mkrTableGrid;
            if (grid != null)
            {
                // UpdateCellValueIfChanged compares this copy with freshly built text to decide
                // whether a repaint is needed.
                grid[e.ColumnIndex, e.RowIndex].Tag = text;
            }
        }

        /// <summary>
        /// Column 3 (X) takes whatever width the other columns leave, and never goes below its minimum width.
        /// </summary>
        private void _mkrTableGrid_Resize(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null)
                return;

            // Sums the widths of every column except X. The guard below leaves the widths as they
            // are when there are fewer than four columns.
            int totalFixedWidths = 0;
            for (int i = 0; i < grid.ColumnCount; i++)        // Iterate through the columns.
            {
                if (i != 3)
                {
                    totalFixedWidths += grid.Columns[i].Width;
                }
            }
            if (grid.ColumnCount-1 < 3)
                return;

            int remainingWidth = grid.Width - totalFixedWidths;
            // With the initial widths, the other columns total 654, so an 800-pixel grid gives X
            // 146 pixels unless its MinimumWidth is larger.
            grid.Columns[3].Width = Math.Max(remainingWidth, grid.Columns[3].MinimumWidth);
        }

        /// <summary>
        /// Marker view subscriptions exist only while the grid is visible; hiding the grid removes
        /// them.
        /// </summary>
        private void _mkrTableGrid_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
                ConnectMarkerViewEvents();
            else
                DisconnectMarkerViewEvents();
        }

        /// <summary>
        /// On the UI thread, invalidates the number cell of the previously highlighted row and of
        /// the selected marker, so CellFormatting can move the lime highlight. Errors are written
        /// to the console instead of leaving the queued delegate.
        /// </summary>
        private void UpdateSelect()
        {
            ControlsHelper.SafeBeginInvoke(this, () => {
            try
            {
                if (_lastPaintSelected >= 0)
                    Grid.UpdateCellValue(0, _lastPaintSelected);
                // Reads the cached _markers field directly, so Markers must already have been
                // resolved.
                Grid.UpdateCellValue(0, _markers.SelectedMarkerValue - 1);
            }
            catch (Exception ex)
            {
                Console.WriteLine("UpdateSelect error {0}", ex.Message);
            }
            });
        }

        /// <summary>
        /// Brings one row in line with its marker. It moves the highlight if this marker is
        /// selected but not painted, matches row visibility to the marker, and invalidates every
        /// cell of the row. isChgVisible tells callers whether visibility flipped, so they can
        /// raise HeightChanged.
        /// </summary>
        private void UpdateMarker(int iMkr, out bool isChgVisible)
        {
            isChgVisible = false;
            if (Markers == null || iMkr < 0 || iMkr >= Markers.Length)
                return;
            IMarkerView marker = Markers[iMkr];
            if (marker == null)
                return;
            DataGridView grid = _mkrTableGrid;
            if (grid == null)
                return;

            try
            {
                if (iMkr == Markers.SelectedMarkerValue - 1 && _lastPaintSelected != iMkr)
                    UpdateSelect();

                // Update the full row without doing mass queries to marker
                if (isChgVisible = Grid.Rows[iMkr].Visible != marker.IsVisible)     // See if visibility changed
                    Grid.Rows[iMkr].Visible = marker.IsVisible;
                // A row that stays hidden is skipped, so its marker is not queried for text nobody
                // sees.
                if (isChgVisible || marker.IsVisible) { 
                    for (int iCol = 0; iCol < Grid.ColumnCount; iCol++)
                        Grid.UpdateCellValue(iCol, iMkr);                  // Cause the cell-value-needed method to be called
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("UpdateMarker error {0}", ex.Message);
            }
        }

        /// <summary>
        /// Invalidates a cell only when its stored Tag is missing or differs from the newly built
        /// text. CellText still queries the marker; only the repaint is saved.
        /// </summary>
        private void UpdateCellValueIfChanged(int column, int row)
        {
            object tag = Grid[column, row].Tag;
            if (tag != null && tag.ToString() == CellText(column, row))
                return;
            Grid.UpdateCellValue(column, row);
        }

        /// <summary>
        /// Position events refresh only the X, Y and function columns of a visible marker. Number,
        /// mode and trace are left alone and row visibility never changes, so no height change is
        /// raised.
        /// </summary>
        private void UpdateMarkerPosition(int iMkr)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if (Markers == null || iMkr < 0 || iMkr >= Markers.Length)
                    return;
                IMarkerView marker = Markers[iMkr];
                if (marker == null)
                    return;
                if (!marker.IsVisible)
                    return;
                DataGridView grid = _mkrTableGrid;
                if (grid == null)
                    return;
                try
                {
                    UpdateCellValueIfChanged((int) MkrColumn.X, iMkr);       // Cause the cell-value-needed method to be called
                    UpdateCellValueIfChanged((int) MkrColumn.Y, iMkr);       // Cause the cell-value-needed method to be called
                    UpdateCellValueIfChanged((int) MkrColumn.FuncName, iMkr);       // Cause the cell-value-needed method to be called
                    UpdateCellValueIfChanged((int) MkrColumn.FuncWidth, iMkr);       // Cause the cell-value-needed method to be called
                    UpdateCellValueIfChanged((int) MkrColumn.FuncValue, iMkr);       // Cause the cell-value-needed method to be called
                }
                catch (Exception ex)
                {
                    Console.WriteLine("UpdateMarkerPosition error {0}", ex.Message);
                }

            });
        }

        /// <summary>
        /// The host handles this by re-reading TblDockSize. The null check covers the case with no
        /// subscriber.
        /// </summary>
        public void HeightChanged()
        {
            if (this.OnTblDockSizeChange != null)
                this.OnTblDockSizeChange();
        }

        /// <summary>
        /// Queued onto the UI thread; the height change is raised only when the row's visibility
        /// flipped.
        /// </summary>
        public void UpdateMarker(int iMkr)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                bool isChgVisible;
                UpdateMarker(iMkr, out isChgVisible);
                if (isChgVisible)
                    HeightChanged();
            });
        }
        /// <summary>
        /// Refreshes every row but raises at most one height change, after the loop. Markers must
        /// already be resolved.
        /// </summary>
        public void UpdateMarkers()
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                bool isChg = false;
                for (int i = 0; i < Markers.Length; i++)
                {
                    bool isChgVisible;
                    UpdateMarker(i, out isChgVisible);
                    isChg |= isChgVisible;
                }
                if (isChg)
                    HeightChanged();
            });
        }

        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
                return;       // Previously, OnUpdateMarker was being called (incorrectly) from this method.

            UpdateSelect();
        }

        /// <summary>
        /// Hides every row and raises one height change while _isAllOffMarkers is set, so a
        /// TblDockSize read during the handler does not queue a refresh that would show rows again.
        /// The finally block clears the flag even if hiding fails.
        /// </summary>
        private void AllOffMarkers_OnAction()
        {
            if (!this.Visible)
                return;     // When not visible, the marker event connections are off.  OnUpdateMarker behaves differently when it's not visible.
            if (Grid == null)
                return;     // This control has no data

            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                _isAllOffMarkers = true;
                try
                {
                    for (int row = 0; row < Grid.RowCount; row++)
                        Grid.Rows[row].Visible = false;
                    HeightChanged();        // HeightChanged calls MinimizeTable during startup because we want it visible until the measurement is running
                }
                finally
                {
                    _isAllOffMarkers = false;
                }
            });
        }

        /// <summary>
        /// Receives a marker view's update event with its marker index and forwards it to the
        /// queued row refresh.
        /// </summary>
        private void OnUpdateMarker(int iMkr)
        {
            UpdateMarker(iMkr);
        }
        private void OnUpdateMarkerPosition(int iMkr)
        {
            UpdateMarkerPosition(iMkr);
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal when their
        /// target and method match, so these lines undo ConnectEvents.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((_data[NameStringMarker.SelectedMarker] as Keysight.SA.Data.IParameter) as Keysight.SA.Data.IDataObject).AfterValueChanged -= new EventHandler(SelectedMarker_ValueChanged);
                (_data[NameStringMarker.AllOffMarker] as VsaImmediateAction).OnAction -= new VsaImmediateAction.ActionEventHandler(AllOffMarkers_OnAction);
                DisconnectMarkerViewEvents();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Makes the grid read-only, with no user-added or deleted rows, filling the control, and
        /// wires the value, formatting, painting and visibility handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this._mkrTableGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this._mkrTableGrid)).BeginInit();
            this.SuspendLayout();
            ((System.Windows.Forms.Control)this._border).Size = new Size(606, 333);
            //
            // _mkrTableGrid
            //
            this._mkrTableGrid.AllowUserToAddRows = false;
            this._mkrTableGrid.AllowUserToDeleteRows = false;
            this._mkrTableGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._mkrTableGrid.Dock = DockStyle.Fill;
            this._mkrTableGrid.Location = new System.Drawing.Point(0, 0);
            this._mkrTableGrid.Name = "_mkrTableGrid";
            this._mkrTableGrid.ReadOnly = true;
            this._mkrTableGrid.Size = new Size(606, 333);
            this._mkrTableGrid.TabIndex = 1;
            this._mkrTableGrid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this._mkrTableGrid_CellValueNeeded);
            this._mkrTableGrid.CellPainting += new DataGridViewCellPaintingEventHandler(_mkrTableGrid_CellPainting);
            this._mkrTableGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(_mkrTableGrid_CellFormatting);
            this._mkrTableGrid.VisibleChanged += new EventHandler(_mkrTableGrid_VisibleChanged);
            //
            // VsaMkrTableResult
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._mkrTableGrid);
            this.Name = "VsaMkrTableResult";
            this.Size = new Size(606, 333);
            this.Controls.SetChildIndex(this._mkrTableGrid, 0);
            this.Controls.SetChildIndex((System.Windows.Forms.Control)this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this._mkrTableGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
