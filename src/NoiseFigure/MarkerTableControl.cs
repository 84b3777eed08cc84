/*
 * Shows a four-row table of noise figure markers, one row per marker, with columns for marker
 * number, mode, trace, X and Y, filled from per-marker parameters in the data dictionary. The
 * constructor builds the grid, writes the marker numbers and subscribes UpdateMarkerTable to every
 * per-marker parameter. InitializeEvents and UnInitializeEvents connect and disconnect those
 * handlers, the SelectedMarker handler and the MarkerTableColorManager. Value changes rewrite
 * columns 1 to 4 through UpdateMarkerTable, selection changes recolor column 0 through
 * SelectedMarkerChanged, and a theme change runs both so every cell takes the new colors. Both
 * rewrites are handed to ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Agilent.SA.Measurements.NoiseFigure.Properties;
using Agilent.SA.InstInterfaces;
using Agilent.SA.ControlModel;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure
{
    [DesignerCategory("")]
    public class MarkerTableControl : ResultControl
    {
        #region Constants
        /// <summary>
        /// Number of grid rows and of entries read from each per-marker parameter array. Every
        /// array must hold at least this many elements.
        /// </summary>
        private const int MARKER_NUM        = 4;
        #endregion Constants

        #region Private Instance Variables

        /// <summary>
        /// Per-marker parameters indexed by row, 0 to MARKER_NUM - 1. A change to any of them
        /// triggers a full UpdateMarkerTable pass.
        /// </summary>
        IFrequencyParameterArray m_markerXArray;
        IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// One-based number of the selected marker; SelectedMarkerChanged maps it to row selected -
        /// 1.
        /// </summary>
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTypeArray;
        IEnumParameterArray m_markerTraceArray;
        IIntParameterArray m_relativeToArray;
        IBooleanParameterArray m_markerStateArray;
        private DataGridViewTextBoxColumn m_MarkerColumn;
        private DataGridViewTextBoxColumn m_ModeColumn;
        private DataGridViewTextBoxColumn m_TraceColumn;
        private DataGridViewTextBoxColumn m_XValueColumn;
        private DataGridViewTextBoxColumn m_YValueColumn;
        private DataGridView m_MarkerTable;
        
        /// <summary>
        /// Source of all theme colors. Its properties are read only when cells are rewritten, so a
        /// new theme reaches the table through ColorThemeChanged.
        /// </summary>
        private MarkerTableColorManager m_ColorManager;
        
        #endregion Private Instance Variables

        #region Constructor/Destructor

        public MarkerTableControl(IDataDictionary dd) : base(dd)
        {
            InitializeComponent();

            m_ColorManager = new MarkerTableColorManager();
            
            // The row count is fixed at MARKER_NUM, and row i always shows marker i + 1.
            m_MarkerTable.RowCount = MARKER_NUM;
            m_MarkerTable.SelectionMode = DataGridViewSelectionMode.CellSelect;

            // Any selection is cleared as soon as it happens, so the grid never shows its own
            // selection highlight. The selected marker is shown by the column 0 colors instead.
            m_MarkerTable.SelectionChanged += MarkerTableSelectionChanged;

            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Column 0 holds the marker number, written once here and never rewritten by
                // UpdateMarkerTable; for example, row 2 shows 3.
                m_MarkerTable[0, i].Value = 1 + i;
                m_MarkerTable[0, i].Style.ForeColor = Color.Black;
                m_MarkerTable[0, i].Style.BackColor = Color.FromArgb(221, 221, 221);
                m_MarkerTable.Rows[i].Height = 16;
            }

            m_markerXArray = base.DataDictionary.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            m_markerYArray = base.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = base.DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = base.DataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = base.DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");

            // These per-marker subscriptions are made here. UnInitializeEvents removes them and
            // InitializeEvents restores them.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_markerXArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerYArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged += UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged += UpdateMarkerTable;
            }
        }

        #endregion Constructor/Destructor

        #region Event Handlers

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            
            EventConnectionManager.Add(m_selectedMarker, SelectedMarkerChanged);
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Removing before adding keeps exactly one subscription per handler. Without it,
                // the constructor's subscription plus this one would run UpdateMarkerTable twice
                // per change. Removing a handler that is not attached does nothing.
                m_markerXArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerYArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerXArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerYArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged += UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged += UpdateMarkerTable;
            }

            // The handler is attached before ConnectEvents because ConnectEvents applies the
            // current theme at once and raises ColorThemeChanged. That call gives the table its
            // first full coloring.
            m_ColorManager.ColorThemeChanged += ColorThemeChanged;
            m_ColorManager.ConnectEvents();
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            // Mirrors InitializeEvents. After this, the table stops updating until
            // InitializeEvents runs again.
            EventConnectionManager.Remove(m_selectedMarker);
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_markerXArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerYArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged -= UpdateMarkerTable;
            }

            m_ColorManager.ColorThemeChanged -= ColorThemeChanged;
            m_ColorManager.DisconnectEvents();
        }

        /// <summary>
        /// Repaints with the manager's new colors: column 0 through the selection handler, and the
        /// other columns through the full rewrite.
        /// </summary>
        private void ColorThemeChanged(object sender, EventArgs e)
        {
            SelectedMarkerChanged(null, e);
            UpdateMarkerTable(null, e);
        }
        #endregion Event Handlers

        private void MarkerTableSelectionChanged(object sender, EventArgs e)
        {
            // Only the selection is cleared; cell values and styles are left as they are.
            m_MarkerTable.ClearSelection();
        }

        public void UpdateMarkerTable(object sender, EventArgs e)
        {
            // Each event queues its own full pass over all rows as a delegate handed to
            // ControlsHelper.SafeBeginInvoke.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter enable = base.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
                // When the marker table parameter is off, nothing is rewritten, including the
                // header colors, so cells keep their previous contents.
                if (!enable.Value) return;
                

                for (int i = 0; i < MARKER_NUM; i++)
                {
                    // A marker that is on fills all four value columns; one that is off is blanked
                    // in the else branch.
                    if (m_markerStateArray[i].Value)
                    {
                        bool isDeltaMarker = false;

                        // Mode text: for Delta, the delta sign followed by the reference
                        // parameter's text; "N" for Normal; empty for MarkerOnly. Any other type
                        // leaves the previous text in place.
                        switch ((MarkerType)m_markerTypeArray[i].Value)
                        {
                            case MarkerType.Delta:
                                
                                isDeltaMarker = true;
                                m_MarkerTable[1, i].Value = NFUnicode.Delta + m_relativeToArray[i].ToString();
                                break;
                            case MarkerType.Normal:
                                
                                m_MarkerTable[1, i].Value = "N";
                                break;
                            case MarkerType.MarkerOnly:
                                
                                m_MarkerTable[1, i].Value = "";
                                break;
                        }
                        m_MarkerTable[1, i].Style.ForeColor = m_ColorManager.CellForeColor;
                        m_MarkerTable[1, i].Style.BackColor = m_ColorManager.CellBackColor;

                        // Only Trace1 and Trace2 set the trace column. Any other value keeps the
                        // old number and color, though the back color is still reset.
                        switch ((NoiseFigureEnums.MarkerTraceEnum)m_markerTraceArray[i].Value)
                        {
                            case NoiseFigureEnums.MarkerTraceEnum.Trace1:
                                m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace1ForeColor;
                                m_MarkerTable[2, i].Value = 1;
                                break;
                            case NoiseFigureEnums.MarkerTraceEnum.Trace2:
                                m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace2ForeColor;
                                m_MarkerTable[2, i].Value = 2;
                                break;
                        }
                        m_MarkerTable[2, i].Style.BackColor = m_ColorManager.CellBackColor;

                        // Any value other than Trace1 counts as trace 2 for the units lookup. The
                        // units string returned for that index is appended to the Y text.
                        int traceIndex = (NoiseFigureEnums.MarkerTraceEnum)m_markerTraceArray[i].Value == NoiseFigureEnums.MarkerTraceEnum.Trace1 ? 1 : 2;
                        string units = NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, traceIndex);
                        
                        // Delta markers prefix both readouts with the delta sign. The Y text gets
                        // a space after the sign, then the Y parameter text, then the units.
                        if (isDeltaMarker)
                        {
                            m_MarkerTable[3, i].Value = NFUnicode.Delta + m_markerXArray[i].ToString();
                            m_MarkerTable[4, i].Value = NFUnicode.Delta + " " + m_markerYArray[i] + units;
                        }
                        else
                        {
                            // The X cell receives the parameter object itself, so the grid shows
                            // its formatted text. The Y cell gets a string built from the
                            // parameter text and the units.
                            m_MarkerTable[3, i].Value = m_markerXArray[i];
                            m_MarkerTable[4, i].Value = (m_markerYArray[i] + units);
                        }
                        m_MarkerTable[3, i].Style.ForeColor = m_ColorManager.CellForeColor;
                        m_MarkerTable[3, i].Style.BackColor = m_ColorManager.CellBackColor;
                        m_MarkerTable[4, i].Style.ForeColor = m_ColorManager.CellForeColor;
                        m_MarkerTable[4, i].Style.BackColor = m_ColorManager.CellBackColor;
                    }
                    else
                    {
                        // Starts at column 1 so the marker number in column 0 stays visible while
                        // the marker is off.
                        for (int j = 1; j < m_MarkerTable.ColumnCount; j++)
                        {
                            m_MarkerTable[j, i].Value = "";
                            m_MarkerTable[j, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[j, i].Style.BackColor = m_ColorManager.CellBackColor;
                        }
                    }
                }

                // Header colors are set again on each rewrite so a theme change reaches them.
                m_MarkerTable.ColumnHeadersDefaultCellStyle.ForeColor = m_ColorManager.ColumnHeaderForeColor;
                m_MarkerTable.ColumnHeadersDefaultCellStyle.BackColor = m_ColorManager.ColumnHeaderBackColor;
                m_MarkerTable.Refresh();
            });
        }

        private void SelectedMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Expects a one-based value from 1 to MARKER_NUM; for example, 3 highlights row
                // index 2.
                int selected = m_selectedMarker.Value;

                for (int i = 0; i < MARKER_NUM; i++)
                {
                    // Every row is reset first so the previous selection loses its highlight. Only
                    // then is the selected row painted.
                    m_MarkerTable[0, i].Style.BackColor = m_ColorManager.MrkColumnBackColor;
                    m_MarkerTable[0, i].Style.ForeColor = m_ColorManager.MrkColumnForeColor;
                }

                m_MarkerTable[0, selected - 1].Style.BackColor = m_ColorManager.MrkColumnSelectionBackColor;
                m_MarkerTable[0, selected - 1].Style.ForeColor = m_ColorManager.MrkColumnSelectionForeColor;
            });
        }

        /// <summary>
        /// Builds the grid. The five columns are added in the order marker, mode, trace, X and Y,
        /// and all cell access elsewhere uses these positions 0 to 4 as column indexes.
        /// AllowUserToOrderColumns changes only the display order, not those indexes. The styles
        /// set here are defaults that the theme colors later override per cell.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MarkerTable = new System.Windows.Forms.DataGridView();
            this.m_MarkerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_ModeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_TraceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_XValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_YValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_MarkerTable)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(890, 109);
            // 
            // m_MarkerTable
            // 
            this.m_MarkerTable.AllowUserToOrderColumns = true;
            this.m_MarkerTable.ColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F), 
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter, 
                SelectionForeColor = System.Drawing.SystemColors.HighlightText,
                SelectionBackColor = System.Drawing.SystemColors.Highlight,
                ForeColor = System.Drawing.SystemColors.WindowText,
                BackColor = System.Drawing.SystemColors.ButtonHighlight,
                WrapMode = System.Windows.Forms.DataGridViewTriState.True};
            this.m_MarkerTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_MarkerTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_MarkerColumn,
            this.m_ModeColumn,
            this.m_TraceColumn,
            this.m_XValueColumn,
            this.m_YValueColumn});
            this.m_MarkerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MarkerTable.GridColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.m_MarkerTable.Location = new System.Drawing.Point(0, 0);
            this.m_MarkerTable.Name = "m_MarkerTable";
            this.m_MarkerTable.ReadOnly = true;
            this.m_MarkerTable.RowHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), 
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight, 
                SelectionForeColor = System.Drawing.SystemColors.ControlText,
                SelectionBackColor = System.Drawing.Color.Lime,
                ForeColor = System.Drawing.SystemColors.WindowText,
                BackColor = System.Drawing.SystemColors.ControlLight,
                WrapMode = System.Windows.Forms.DataGridViewTriState.True};
            this.m_MarkerTable.RowHeadersVisible = false;
            this.m_MarkerTable.RowsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))), 
                ForeColor = System.Drawing.Color.White, 
                SelectionBackColor = System.Drawing.Color.Black,
                BackColor = System.Drawing.Color.Black};

            this.m_MarkerTable.RowTemplate.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))), 
                ForeColor = System.Drawing.Color.White, 
                SelectionBackColor = System.Drawing.Color.Black,
                SelectionForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.Black};
            this.m_MarkerTable.RowTemplate.Height = 16;
            this.m_MarkerTable.RowTemplate.ReadOnly = true;
            this.m_MarkerTable.RowTemplate.Resizable = DataGridViewTriState.False;
            this.m_MarkerTable.Size = new System.Drawing.Size(890, 109);
            this.m_MarkerTable.TabIndex = 1;
            // 
            // m_MarkerColumn
            // 
            this.m_MarkerColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), 
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight, 
                NullValue = null, 
                SelectionForeColor = System.Drawing.Color.Black,
                SelectionBackColor = System.Drawing.Color.Lime,
                ForeColor = System.Drawing.Color.Black,
                BackColor = System.Drawing.Color.Gainsboro};
            this.m_MarkerColumn.HeaderText = "MKR";
            this.m_MarkerColumn.Name = "MarkerColumn";
            this.m_MarkerColumn.ReadOnly = true;
            this.m_MarkerColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_MarkerColumn.Width = 35;
            // 
            // m_ModeColumn
            // 
            this.m_ModeColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), 
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter,
                SelectionForeColor = System.Drawing.Color.White,
                SelectionBackColor = System.Drawing.Color.Black,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.Black};
            this.m_ModeColumn.HeaderText = "MODE";
            this.m_ModeColumn.Name = "ModeColumn";
            this.m_ModeColumn.ReadOnly = true;
            this.m_ModeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_ModeColumn.Width = 50;
            // 
            // m_TraceColumn
            // 
            this.m_TraceColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), 
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter,
                SelectionForeColor = System.Drawing.Color.Yellow,
                SelectionBackColor = System.Drawing.Color.Black,
                ForeColor = System.Drawing.Color.Yellow,
                BackColor = System.Drawing.Color.Black};
            this.m_TraceColumn.HeaderText = "TRC";
            this.m_TraceColumn.Name = "TraceColumn";
            this.m_TraceColumn.ReadOnly = true;
            this.m_TraceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_TraceColumn.Width = 35;
            // 
            // m_XValueColumn
            // 
            this.m_XValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_XValueColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { 
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), 
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight,
                SelectionForeColor = System.Drawing.Color.White,
                SelectionBackColor = System.Drawing.Color.Black,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.Black};
            this.m_XValueColumn.HeaderText = "X";
            this.m_XValueColumn.Name = "XValueColumn";
            this.m_XValueColumn.ReadOnly = true;
            this.m_XValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_YValueColumn
            // 
            this.m_YValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_YValueColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() {
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold),
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight,
                SelectionForeColor = System.Drawing.Color.White,
                SelectionBackColor = System.Drawing.Color.Black,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.Black
            };
            this.m_YValueColumn.HeaderText = "Y";
            this.m_YValueColumn.Name = "YValueColumn";
            this.m_YValueColumn.ReadOnly = true;
            this.m_YValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MarkerTableControl
            // 
            this.Controls.Add(this.m_MarkerTable);
            this.Name = "MarkerTableControl";
            this.Size = new System.Drawing.Size(890, 109);
            this.Controls.SetChildIndex(this.m_MarkerTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_MarkerTable)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
