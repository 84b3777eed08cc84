/*
 * Shows a fixed 12-row grid, one row per marker, listing mode, trace and X/Y readouts taken from
 * data-dictionary parameters and colored by a MarkerTableColorManager. The constructor builds the
 * grid, numbers the rows, subscribes UpdateMarkerTable to each marker's X, Y, mode, trace and
 * reference parameters, and subscribes SelectedMarkerChanged to the selected-marker parameter.
 * Both handlers queue their work through ControlsHelper.SafeBeginInvoke and read the manager's
 * current colors, so the owner must call ConnectEvents for theme colors to be loaded. A theme
 * change or activation reruns both handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Extensions;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ADemod
{
    using MarkerMode = Agilent.SA.Types.MarkerMode;
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerTableControl : ResultControl
    {
        /// <summary>
        /// Builds a five-column read-only grid (MKR, MODE, TRC, X, Y) that fills the control; the
        /// cell and header colors set here are defaults that UpdateMarkerTable and
        /// SelectedMarkerChanged later overwrite per cell.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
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
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_MarkerTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_MarkerTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_MarkerTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_MarkerColumn,
            this.m_ModeColumn,
            this.m_TraceColumn,
            this.m_XValueColumn,
            this.m_YValueColumn});
            this.m_MarkerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MarkerTable.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.m_MarkerTable.Location = new System.Drawing.Point(0, 0);
            this.m_MarkerTable.Name = "m_MarkerTable";
            this.m_MarkerTable.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_MarkerTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_MarkerTable.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Black;
            this.m_MarkerTable.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.Black;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Black;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.m_MarkerTable.RowTemplate.Height = 16;
            this.m_MarkerTable.RowTemplate.ReadOnly = true;
            this.m_MarkerTable.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_MarkerTable.Size = new System.Drawing.Size(890, 109);
            this.m_MarkerTable.TabIndex = 1;
            // 
            // m_MarkerColumn
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.m_MarkerColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.m_MarkerColumn.HeaderText = "MKR";
            this.m_MarkerColumn.Name = "MarkerColumn";
            this.m_MarkerColumn.ReadOnly = true;
            this.m_MarkerColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_MarkerColumn.Width = 35;
            // 
            // m_ModeColumn
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            this.m_ModeColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.m_ModeColumn.HeaderText = "MODE";
            this.m_ModeColumn.Name = "ModeColumn";
            this.m_ModeColumn.ReadOnly = true;
            this.m_ModeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_ModeColumn.Width = 50;
            // 
            // m_TraceColumn
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Yellow;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Yellow;
            this.m_TraceColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.m_TraceColumn.HeaderText = "TRC";
            this.m_TraceColumn.Name = "TraceColumn";
            this.m_TraceColumn.ReadOnly = true;
            this.m_TraceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_TraceColumn.Width = 35;
            // 
            // m_XValueColumn
            // 
            this.m_XValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            this.m_XValueColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.m_XValueColumn.HeaderText = "X";
            this.m_XValueColumn.Name = "XValueColumn";
            this.m_XValueColumn.ReadOnly = true;
            this.m_XValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_YValueColumn
            // 
            this.m_YValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.White;
            this.m_YValueColumn.DefaultCellStyle = dataGridViewCellStyle8;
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

        /// <summary>
        /// Row count; the constructor loops and both handlers assume every parameter array holds at
        /// least this many entries.
        /// </summary>
        const int MARKER_NUM = 12;
        public MarkerTableControl(IDataDictionary dd)
            : base(dd)
        {
            // InitializeComponent must run first, because the grid and columns it creates are used
            // just below.
            InitializeComponent();

            // Created without connecting, so its colors stay Color.Empty until ConnectEvents is
            // called on this control.
            m_ColorManager = new MarkerTableColorManager();

            // setup marker table
            m_MarkerTable.RowCount = MARKER_NUM;
            m_MarkerTable.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // Any user selection is cleared at once (see MarkerTableSelectionChanged), which
            // leaves the selected-marker highlight to per-cell styles.
            m_MarkerTable.SelectionChanged += MarkerTableSelectionChanged;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Column 0 holds the 1-based marker number, so row i shows i + 1;
                // UpdateMarkerTable never writes this column, and only SelectedMarkerChanged
                // restyles it.
                m_MarkerTable[0, i].Value = 1 + i;
                m_MarkerTable[0, i].Style.ForeColor = Color.Black;
                m_MarkerTable[0, i].Style.BackColor = Color.FromArgb(0xdd,0xdd,0xdd);
                m_MarkerTable.Rows[i].Height = 16;
            }

            // Each array is indexed by row, so entry i feeds row i of the grid.
            m_markerXArray = DataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_markerYArray = DataDictionary.SafeGet<ISwitchableParameterArray>("MarkerY");
            m_selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode");
            m_markerTraceArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            m_relativeToArray = DataDictionary.SafeGet<IIntParameterArray>("MarkerRef");
            m_markerXDeltaFlag = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerXDeltaFlag");
            m_markerYDeltaFlag = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerYDeltaFlag");

            // Only the selected marker and the X, Y, mode, trace and reference parameters are
            // subscribed; the delta flags and the MarkerTableState switch are read only when one
            // of these fires, on activation or on a theme change.
            EventConnectionManager.Add(m_selectedMarker, SelectedMarkerChanged);

            for (int i = 0; i < MARKER_NUM; i++)
            {
                EventConnectionManager.Add(m_markerXArray[i], UpdateMarkerTable);
                EventConnectionManager.Add(m_markerYArray[i], UpdateMarkerTable);
                EventConnectionManager.Add(m_markerTypeArray[i], UpdateMarkerTable);
                EventConnectionManager.Add(m_markerTraceArray[i], UpdateMarkerTable);
                EventConnectionManager.Add(m_relativeToArray[i], UpdateMarkerTable);
            }
        }

        /// <summary>
        /// Subscribes before connecting the manager, because the manager's ConnectEvents applies
        /// the theme immediately and raises ColorThemeChanged, which then repaints this table.
        /// </summary>
        public void ConnectEvents()
        {
            m_ColorManager.ColorThemeChanged += ColorThemeChanged;
            m_ColorManager.ConnectEvents();
        }
        public void DisconnectEvents()
        {
            m_ColorManager.ColorThemeChanged -= ColorThemeChanged;
            m_ColorManager.DisconnectEvents();
        }

        /// <summary>
        /// Repaints the highlight and all rows from the current parameter values each time the
        /// control is activated.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            SelectedMarkerChanged(null, null);
            UpdateMarkerTable(null, null);
        }

        #region Marker Table Drawing
        private void ColorThemeChanged(object sender, EventArgs e)
        {
            // Recolors the MKR column first, then the other columns, with the new palette.
            SelectedMarkerChanged(null, e);
            UpdateMarkerTable(null, e);
        }

        private void MarkerTableSelectionChanged(object sender, EventArgs e)
        {
            // Clearing every selection means the grid never shows its default selection colors.
            m_MarkerTable.ClearSelection();
        }

        public void UpdateMarkerTable(object sender, EventArgs e)
        {
            // The update is queued through ControlsHelper.SafeBeginInvoke rather than run inline,
            // so the grid changes after this method returns.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Read on every update; while it is false the grid keeps whatever it last showed,
                // including its header colors.
                var tableEnable = DataDictionary.SafeGet<IBooleanParameter>("MarkerTableState");
                if (tableEnable.Value)
                {
                    // if table is OFF, then do nothing
                    for (int i = 0; i < MARKER_NUM; i++)
                    {
                        // (0) loop through all MARKER_NUM makers
                        if ((MarkerMode)m_markerTypeArray[i].Value == MarkerMode.Off)
                        {
                            // (1) if marker is OFF => set the marker blank
                            for (int j = 1; j < m_MarkerTable.ColumnCount; j++)
                            {
                                // Columns 1 to 4 of an Off marker are emptied and given plain cell
                                // colors, while column 0 keeps its number.
                                m_MarkerTable[j, i].Value = "";
                                m_MarkerTable[j, i].Style.ForeColor = m_ColorManager.CellForeColor;
                                m_MarkerTable[j, i].Style.BackColor = m_ColorManager.CellBackColor;
                            }
                        }
                        else
                        {
                            // (2) fill in the marker row
                            var deltaEnable = false;
                            // Mode text: Delta shows "Δ" followed by the reference parameter's
                            // text for this marker, Fixed shows "F" and Normal shows "N"; only
                            // Delta switches the X and Y columns to delta formatting below.
                            switch ((MarkerMode)m_markerTypeArray[i].Value)
                            {
                                case MarkerMode.Delta:
                                {
                                    deltaEnable = true;
                                    m_MarkerTable[1, i].Value = "Δ" + m_relativeToArray[i];
                                }
                                    break;
                                case MarkerMode.Fixed:
                                    m_MarkerTable[1, i].Value = "F";
                                    break;
                                case MarkerMode.Normal:
                                    m_MarkerTable[1, i].Value = "N";
                                    break;
                                case MarkerMode.Off:
                                    m_MarkerTable[1, i].Value = "";
                                    break;
                            }
                            m_MarkerTable[1, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[1, i].Style.BackColor = m_ColorManager.CellBackColor;

                            // The trace cell shows the trace number 1 to 8 with a text color taken
                            // per case from the manager's palette, except Trace8, which is always
                            // yellow; a value matching no case leaves the cell's previous number
                            // and color.
                            switch ((MarkerTrace)m_markerTraceArray[i].Value)
                            {
                                case MarkerTrace.Trace1:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace1ForeColor;
                                    m_MarkerTable[2, i].Value = 1;
                                }
                                    break;
                                case MarkerTrace.Trace2:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace1ForeColor;
                                    m_MarkerTable[2, i].Value = 2;
                                }
                                    break;
                                case MarkerTrace.Trace3:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace4ForeColor; 
                                    m_MarkerTable[2, i].Value = 3;
                                }
                                    break;
                                case MarkerTrace.Trace4:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace2ForeColor;
                                    m_MarkerTable[2, i].Value = 4;
                                }
                                    break;
                                case MarkerTrace.Trace5:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace3ForeColor;
                                    m_MarkerTable[2, i].Value = 5;
                                }
                                    break;
                                case MarkerTrace.Trace6:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace1ForeColor;
                                    m_MarkerTable[2, i].Value = 6;
                                }
                                    break;
                                case MarkerTrace.Trace7:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace1ForeColor;
                                    m_MarkerTable[2, i].Value = 7;
                                }
                                    break;
                                case MarkerTrace.Trace8:
                                {
                                    m_MarkerTable[2, i].Style.ForeColor = Color.Yellow;
                                    m_MarkerTable[2, i].Value = 8;
                                }
                                    break;
                            }
                            m_MarkerTable[2, i].Style.BackColor = m_ColorManager.CellBackColor;

                            // Example: a Delta marker with its X flag set and its Y flag clear
                            // shows "(Δ)" plus the X value in column 3 and "---" in column 4.
                            if (deltaEnable)
                            {
                                if (m_markerXDeltaFlag[i].Value)
                                {
                                    m_MarkerTable[3, i].Value = "(Δ)" + m_markerXArray[i];
                                }
                                else
                                {
                                    m_MarkerTable[3, i].Value = "---";
                                }

                                if (m_markerYDeltaFlag[i].Value)
                                {
                                    m_MarkerTable[4, i].Value = "(Δ) " + m_markerYArray[i];
                                }
                                else
                                {
                                    m_MarkerTable[4, i].Value = "---";
                                }
                            }
                            else
                            {
                                // Non-delta rows store the parameter objects themselves, and the
                                // grid renders their text form.
                                m_MarkerTable[3, i].Value = m_markerXArray[i];
                                m_MarkerTable[4, i].Value = m_markerYArray[i];
                            }
                            m_MarkerTable[3, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[3, i].Style.BackColor = m_ColorManager.CellBackColor;
                            m_MarkerTable[4, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[4, i].Style.BackColor = m_ColorManager.CellBackColor;
                        }
                    }

                    // Header colors follow the theme only while the table is on, and Refresh
                    // repaints once every row has been restyled.
                    m_MarkerTable.ColumnHeadersDefaultCellStyle.ForeColor = m_ColorManager.ColumnHeaderForeColor;
                    m_MarkerTable.ColumnHeadersDefaultCellStyle.BackColor = m_ColorManager.ColumnHeaderBackColor;
                    m_MarkerTable.Refresh();
                }
            });
        }

        private void SelectedMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // The value is expected to be 1 to 12, and the row index is the value minus one,
                // so marker 1 highlights row 0; any other value falls outside the grid's rows.
                int markerSel = m_selectedMarker.Value;

                // turn off the old marker
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    // Every row is first reset to the plain marker-column colors, so the
                    // previously highlighted row loses its highlight without being tracked.
                    m_MarkerTable[0, i].Style.BackColor = m_ColorManager.MrkColumnBackColor;
                    m_MarkerTable[0, i].Style.ForeColor = m_ColorManager.MrkColumnForeColor;
                }

                // highlight selected marker
                m_MarkerTable[0, markerSel - 1].Style.BackColor = m_ColorManager.MrkColumnSelectionBackColor;
                m_MarkerTable[0, markerSel - 1].Style.ForeColor = m_ColorManager.MrkColumnSelectionForeColor;
            });
        }
        #endregion

        #region Private members
        // Marker
        private ITimeFreqParameterArray m_markerXArray;
        private ISwitchableParameterArray m_markerYArray;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;     // marker type (off/normal/fixed/delta)
        private IEnumParameterArray m_markerTraceArray;    // marker target trace
        private IIntParameterArray m_relativeToArray;      // "relative to" marker reference

        // on or off the delta
        private IBooleanParameterArray m_markerXDeltaFlag;
        private IBooleanParameterArray m_markerYDeltaFlag;

        // marker table
        private DataGridViewTextBoxColumn m_MarkerColumn;
        private DataGridViewTextBoxColumn m_ModeColumn;
        private DataGridViewTextBoxColumn m_TraceColumn;
        private DataGridViewTextBoxColumn m_XValueColumn;
        private DataGridViewTextBoxColumn m_YValueColumn;
        private DataGridView m_MarkerTable;
        
        /// <summary>
        /// Supplies every color that UpdateMarkerTable and SelectedMarkerChanged apply; it is
        /// created in the constructor and connected through ConnectEvents.
        /// </summary>
        private MarkerTableColorManager m_ColorManager;
        #endregion
    }
}
