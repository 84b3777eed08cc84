/*
 * Shows peak search results as a read-only table of 10 rows. The table holds a peak number, X and
 * Y columns and, when built with more than three columns, a "Tx Group" column. The constructor
 * builds the grid, reads and subscribes to the PeakTableOn parameter, blanks every value cell, and
 * sizes the per-row text buffers of the custom columns. It then hands coloring to a
 * TableColorHandler. Values appear through each column's SetText buffer, which its Paint override
 * draws. On resize, while the table is on, the value columns are stretched or shrunk so the table
 * fills its parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Common;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class PeakTableResult : ResultControl, ITableControl
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private PkTablePkNumColumn pkTablePkNumColumn1;
        private PkTableFreqColumn pkTableFreqColumn;
        private PkTableAmplColumn pkTableAmplColumn;
        private PkTableTransColumn pkTableTransColumn;

        /// <summary>
        /// The cache is refreshed by OnPeakTableStateValueChanged, and OnResize reads it instead of
        /// the parameter.
        /// </summary>
        private IBooleanParameter m_peakTableState;
        private bool m_peakTableStateCache;

        private PkTableDataGrid m_peakTableGrid;
        private IMeasurement m_Meas;
        private IDataDictionary m_data;

        private TableColorHandler m_colorHandler;

        /// <summary>
        /// The same count is passed to PkTableDataGrid, so the data columns and the column styles
        /// agree on whether the fourth column exists.
        /// </summary>
        private int m_peakTableMaxColumns;

        /// <summary>
        /// Defaults to three columns, so there is no transmission group column.
        /// </summary>
        public PeakTableResult(IMeasurement theMeas)
            : this(theMeas, 3)
        {
        }

        /// <summary>
        /// The order of these steps matters. The column count must be stored before
        /// InitializeComponent, which reads it. InitializeDataObjects must run before SetupEvents,
        /// which subscribes to the parameter it fetches.
        /// </summary>
        public PeakTableResult(IMeasurement theMeas, int peakTableMaxColumns)
        {
            m_Meas = theMeas;
            m_data = ((IDataContainer)m_Meas).DataDictionary;
            m_peakTableMaxColumns = peakTableMaxColumns;

            InitializeComponent();
            InitializeDataObjects();
            SetupEvents();

            // Initialize Peak Table to show blank values
            for (int index=0; index < m_peakTableGrid.PeakTable.Rows.Count; index++)
            {
                // The loop starts at column 1 so the PkNum values 1 to 10 set by the grid are
                // kept.
                for (int col=1; col < m_peakTableGrid.PeakTable.Columns.Count; col++)
                {
                    m_peakTableGrid.PeakTable.Rows[index][col] = System.DBNull.Value;
                }
            }

            // Each buffer gets one entry per grid row, which is 10, so SetText and Paint can index
            // any row. The transmission buffers are sized only when that column exists.
            pkTableFreqColumn.Init(m_peakTableGrid.PeakTable.Rows.Count);
            pkTableAmplColumn.Init(m_peakTableGrid.PeakTable.Rows.Count);
            if (m_peakTableMaxColumns > 3)
            {
                pkTableTransColumn.Init(m_peakTableGrid.PeakTable.Rows.Count);
            }

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            // The handler is created after the grid and style exist because it applies the current
            // theme as soon as it is built.
            m_colorHandler = new TableColorHandler(this, dataGridTableStyle1, m_peakTableGrid, m_data);
            dataGridTableStyle1.AllowSorting = false;
        }

        private void InitializeDataObjects()
        {
            m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
            m_peakTableStateCache = m_peakTableState.Value;
        }
        private void SetupEvents()
        {
            EventConnectionManager.Add(m_peakTableState, OnPeakTableStateValueChanged);
        }
        private void RemoveEvents()
        {
            EventConnectionManager.Remove(m_peakTableState);
        }

        /// <summary>
        /// Exposed through ITableControl so TableColorHandler can recolor the number column.
        /// </summary>
        public IFirstColumn FirstCol
        {
            get { return pkTablePkNumColumn1; }
        }
        public PkTableFreqColumn PkTableXCol
        {
            get { return pkTableFreqColumn; }
        }
        public PkTableAmplColumn PkTableYCol
        {
            get { return pkTableAmplColumn; }
        }
        public PkTableTransColumn PkTableTCol
        {
            get { return pkTableTransColumn; }
        }
        public PkTableDataGrid Data
        {
            get {return m_peakTableGrid;}
        }
        public string XColHeaderText
        {
            // Style index 1 is the X column and index 2 is the Y column, following the AddRange
            // order in InitializeComponent.
            get { return dataGridTableStyle1.GridColumnStyles[1].HeaderText; }
            set { dataGridTableStyle1.GridColumnStyles[1].HeaderText = value; }
        }
        public string YColHeaderText
        {
            get { return dataGridTableStyle1.GridColumnStyles[2].HeaderText; }
            set { dataGridTableStyle1.GridColumnStyles[2].HeaderText = value; }
        }
        public string TColHeaderText
        {
            // Index 3 exists only when the control was built with more than three columns.
            get { return dataGridTableStyle1.GridColumnStyles[3].HeaderText; }
            set { dataGridTableStyle1.GridColumnStyles[3].HeaderText = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is detached before the color handler is disposed, and the color
                // handler then detaches its own theme and display handlers.
                RemoveEvents();

                if (m_colorHandler != null)
                {
                    m_colorHandler.Dispose();
                    m_colorHandler = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.m_peakTableGrid = new PkTableDataGrid(m_peakTableMaxColumns);
            this.pkTablePkNumColumn1 = new PkTablePkNumColumn();
            this.pkTableFreqColumn = new PkTableFreqColumn();
            this.pkTableAmplColumn = new PkTableAmplColumn();
            this.pkTableTransColumn = new PkTableTransColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_peakTableGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.SystemColors.WindowFrame;
            this.dataGridTableStyle1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.dataGridTableStyle1.ColumnHeadersVisible = false;
            this.dataGridTableStyle1.DataGrid = this.m_peakTableGrid;
            this.dataGridTableStyle1.ForeColor = System.Drawing.SystemColors.Menu;
            if (m_peakTableMaxColumns > 3)
            {
                this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                   this.pkTablePkNumColumn1,
                   this.pkTableFreqColumn,
                   this.pkTableAmplColumn,
                   this.pkTableTransColumn});
            }
            else
            {
                this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                   this.pkTablePkNumColumn1,
                   this.pkTableFreqColumn,
                   this.pkTableAmplColumn});
            }
            this.dataGridTableStyle1.HeaderBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridTableStyle1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "PeakTable";
            this.dataGridTableStyle1.PreferredRowHeight = 28;
            this.dataGridTableStyle1.ReadOnly = true;
            this.dataGridTableStyle1.RowHeadersVisible = false;
            this.dataGridTableStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlDark;
            // 
            // m_peakTableGrid
            // 
            this.m_peakTableGrid.AllowNavigation = true;
            this.m_peakTableGrid.CaptionBackColor = System.Drawing.SystemColors.InactiveBorder;
            this.m_peakTableGrid.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_peakTableGrid.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.m_peakTableGrid.CaptionText = "Peak Table";
            this.m_peakTableGrid.DataMember = "";
            this.m_peakTableGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_peakTableGrid.Enabled = true;
            this.m_peakTableGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_peakTableGrid.HeaderBackColor = System.Drawing.SystemColors.ScrollBar;
            this.m_peakTableGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_peakTableGrid.Location = new System.Drawing.Point(0, 0);
            this.m_peakTableGrid.Name = "m_peakTableGrid";
            this.m_peakTableGrid.ReadOnly = true;
            this.m_peakTableGrid.RowHeadersVisible = false;
            this.m_peakTableGrid.SelectionBackColor = System.Drawing.SystemColors.Control;
            this.m_peakTableGrid.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.m_peakTableGrid.Size = new System.Drawing.Size(150, 150);
            this.m_peakTableGrid.TabIndex = 1;
            this.m_peakTableGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                    this.dataGridTableStyle1});
            // 
            // pkTablePkNumColumn1
            // 
            this.pkTablePkNumColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.pkTablePkNumColumn1.Format = "";
            this.pkTablePkNumColumn1.FormatInfo = null;
            this.pkTablePkNumColumn1.MappingName = "PkNum";
            this.pkTablePkNumColumn1.ReadOnly = true;
            this.pkTablePkNumColumn1.Width = 29;
            // 
            // pkTableFreqColumn
            // 
            this.pkTableFreqColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.pkTableFreqColumn.Format = "A";
            this.pkTableFreqColumn.FormatInfo = null;
            this.pkTableFreqColumn.HeaderText = "Time (ms)";
            this.pkTableFreqColumn.MappingName = "X_Value";
            this.pkTableFreqColumn.NullText = "";
            this.pkTableFreqColumn.Width = 108;
            // 
            // pkTableAmplColumn
            // 
            this.pkTableAmplColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.pkTableAmplColumn.Format = "A";
            this.pkTableAmplColumn.FormatInfo = null;
            this.pkTableAmplColumn.HeaderText = "dB";
            this.pkTableAmplColumn.MappingName = "Y_Value";
            this.pkTableAmplColumn.NullText = "";
            this.pkTableAmplColumn.Width = 108;
            // 
            // pkTableTransColumn
            // 
            this.pkTableTransColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.pkTableTransColumn.Format = "A";
            this.pkTableTransColumn.FormatInfo = null;
            this.pkTableTransColumn.HeaderText = "Tx Group";
            this.pkTableTransColumn.MappingName = "Trans_Value";
            this.pkTableTransColumn.NullText = "";
            this.pkTableTransColumn.Width = 108;
            // 
            // PeakTableResult
            // 
            this.Controls.Add(this.m_peakTableGrid);
            this.Name = "PeakTableResult";
            this.Controls.SetChildIndex(this.m_peakTableGrid, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_peakTableGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private void OnPeakTableStateValueChanged(object sender, EventArgs e)
        {
            m_peakTableStateCache = m_peakTableState.Value;
        }

        /// <summary>
        /// Stretches the value columns so the last column's right edge meets the parent's width
        /// minus 3. Example with three columns: a parent 300 wide gives 297; if the right edge is
        /// at 245, diff is 52 and columns 1 and 2 each gain 26. With four columns, diff is split
        /// three ways by integer division, so a diff of 50 adds 16 to each and drops 2. A negative
        /// diff shrinks the columns. The number column never changes.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // Nothing is resized while the peak table is off or the control has no parent form.
            if (m_data == null
                || !m_peakTableStateCache
                || ParentForm == null)
            {
                return;
            }

            if (null != m_peakTableGrid)
            {
                Rectangle rect;
                if (m_peakTableMaxColumns > 3)
                {
                    // Row 1 is used as a reference. The chosen cell is the last value column, so
                    // its right edge is the table's content width.
                    rect = m_peakTableGrid.GetCellBounds(1, 3);
                }
                else
                {
                    rect = m_peakTableGrid.GetCellBounds(1, 2);
                }

                int width = rect.X + rect.Width;
                int minWidth = 245;
                // A parent narrower than 245 pixels leaves the widths unchanged.
                if (Parent != null && Parent.Width >= minWidth)
                {
                    int clientWidth = Parent.Width - 3; //2 for the bevel (1 on each side) and 1 for end of the X Axis
                    int diff = clientWidth - width;
                    if (diff != 0)
                    {
                        if (m_peakTableMaxColumns > 3)
                        {
                            dataGridTableStyle1.GridColumnStyles[1].Width += (diff / 3);
                            dataGridTableStyle1.GridColumnStyles[2].Width += (diff / 3);
                            dataGridTableStyle1.GridColumnStyles[3].Width += (diff / 3);
                        }
                        else
                        {
                            dataGridTableStyle1.GridColumnStyles[1].Width += (diff / 2);
                            dataGridTableStyle1.GridColumnStyles[2].Width += (diff / 2);
                        }
                    }
                }
            }
        }
    }
}
