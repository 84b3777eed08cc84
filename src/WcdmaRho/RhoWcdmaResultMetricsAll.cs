/*
 * Builds a WinForms peak/average metrics display. RhoResultMetricsTable is a DataTable with
 * sixteen fixed rows, each holding a label and empty value cells, and the DataGrid is bound to it
 * through one table style with five column styles. RhoResultMetricsField supplies the column names
 * plus row indices that follow the constructor's row order, so callers write values through
 * ResultTable by index and column name. Initialize must run before Activate: it fixes sizes and
 * mappings, fetches the "DirtyMarker" boolean parameter and creates the handler that Activate
 * subscribes and InActivate removes. Colors come from the base class's Metrics* properties and are
 * reapplied on every paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// Row indices into RhoResultMetricsTable.Rows; for example FreqError = 7 selects the eighth
    /// row added, "Freq Error:". Adding or reordering rows in the constructor needs the matching
    /// change here.
    /// </summary>
    public class RhoResultMetricsField
    {
        /// <summary>
        /// Used both as the DataTable name and as the table style MappingName; the grid applies the
        /// style only while the two strings match.
        /// </summary>
        public const string MetricTable = "MetricTable";
        public const string Header = "Header";
        public const string Average = "Average";
        public const string PeakHold = "Peak Hold";
        public const string FailIndicator1 = "FailIndicator1";
        public const string FailIndicator2 = "FailIndicator2";

        public const string DirtyMarker = "*";

        /// <summary>
        /// Indices run 0 through 15, one for each of the sixteen rows the table constructor adds.
        /// </summary>
        public const int Rho = 0;
        public const int RmsEvm = 1;
        public const int PeakEvm = 2;
        public const int PeakCde = 3;
        public const int PeakActiveCde = 4;
        public const int RmsMagError = 5;
        public const int RmsPhaseError = 6;
        public const int FreqError = 7;
        public const int IqOffset = 8;
        public const int IqGaimImbalance = 9;
        public const int IqQuadError = 10;
        public const int TimeOffest = 11;
        public const int CpichPower = 12;
        public const int TotalPower = 13;
        public const int QAM64RCde   = 14;
        public const int PeakRCde    = 15;
    }
    /// <summary>
    /// Caption strings for a summary table. Each string includes its unit in parentheses, so it
    /// reads as shown text.
    /// </summary>
    public class RhoCaptureSummaryField
    {
        public const string SummaryTable = "Summary Table";
        public const string SlotNumber = "Slot#";
        public const string Evm = "EVM (%)";
        public const string PeakCde = "Pk CDE (dB)" ;
        public const string CdeCodeInfo = "at";
        public const string FreqError = "Freq Err (Hz)";
        public const string Cpich = "CPICH (dB)";
        public const string TotalPower = "Total Pwr (dBm)"; 
        public const string DirtyMarker = "*";    
    }
    /// <summary>
    /// Its columns and rows are fixed at construction, and every cell is a string, so metric values
    /// must be formatted before they are stored.
    /// </summary>
    public class RhoResultMetricsTable : DataTable
    {
        private DataColumn m_Header = new DataColumn(RhoResultMetricsField.Header, 
            Type.GetType("System.String"));
        private DataColumn m_Average = new DataColumn(RhoResultMetricsField.Average, 
            Type.GetType("System.String"));
        private DataColumn m_PeakHold = new DataColumn(RhoResultMetricsField.PeakHold, 
            Type.GetType("System.String"));
        private DataColumn m_FailIndicator1 = new DataColumn(RhoResultMetricsField.FailIndicator1, 
            Type.GetType("System.String"));
        private DataColumn m_FailIndicator2 = new DataColumn(RhoResultMetricsField.FailIndicator2, 
            Type.GetType("System.String"));

        public RhoResultMetricsTable()
            : base(RhoResultMetricsField.MetricTable)
        {
            // Columns are added in the order Header, Average, FailIndicator1, PeakHold,
            // FailIndicator2, which sets the position of each value in the row arrays below.
            Columns.Add(m_Header);
            Columns.Add(m_Average);
            Columns.Add(m_FailIndicator1);
            Columns.Add(m_PeakHold);
            Columns.Add(m_FailIndicator2);

            // Each array holds, in column order: the label, the average, fail indicator 1, the
            // peak hold value and fail indicator 2. Only the label is filled at start.
            Rows.Add(new Object[] {"Rho:", "", "", "", ""});
            Rows.Add(new Object[] {"RMS EVM:", "", "", "", "" } );
            Rows.Add(new Object[] {"Peak EVM:", "", "", "", "" } );
            Rows.Add(new Object[] {"Pk CDE:", "", "", "", "" } );
            Rows.Add(new Object[] {"Pk Active CDE:", "", "", "", "" } );
            Rows.Add(new Object[] {"RMS Mag Error:", "", "", "", "" } );
            Rows.Add(new Object[] {"RMS Phase Error:", "", "", "", "" } );
            Rows.Add(new Object[] {"Freq Error:", "", "", "", "" } );
            Rows.Add(new Object[] {"I/Q Origin Offset:", "", "", "", "" } );
            Rows.Add(new Object[] {"I/Q Gain Imbalance:", "", "", "", "" } );
            Rows.Add(new Object[] {"I/Q Quad. Error:", "", "", "", "" } );
            Rows.Add(new Object[] {"Time Offset:", "", "", "", "" } );
            Rows.Add(new Object[] {"CPICH Power:", "", "", "", "" } );
            Rows.Add(new Object[] {"Total Power:", "", "", "", "" } );
            Rows.Add(new Object[] {"64QAM RCDE:", "", "", "", "" } );
            Rows.Add(new Object[] { "Peak RCDE:", "", "", "", "" });
        }
    }

    /// <summary>
    /// Draws fail indicator cells in the parent's MetricsRedColor on MetricsBackColor, reading both
    /// colors from the parent at each paint.
    /// </summary>
    internal class FailIndicatorDataGridTextBoxColumn : DataGridTextBoxColumn
    {
        private SolidBrush m_ForeBrush;
        private SolidBrush m_BackBrush;
        private RhoWcdmaResultMetricsAll m_Parent;

        public FailIndicatorDataGridTextBoxColumn(RhoWcdmaResultMetricsAll display) : base()
        {
            m_Parent = display;
            m_ForeBrush = new SolidBrush(m_Parent.MetricsRedColor);
            m_BackBrush = new SolidBrush(m_Parent.MetricsBackColor);
        }

        /// <summary>
        /// The brushes the grid passes in are replaced with the two cached ones. Their colors are
        /// refreshed first, so a color change on the parent shows on the next paint without
        /// creating a new brush.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source,  
            int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
        {
            // fakey foreground painter cuz we're too lazy to
            // (dis)create a new SolidBrush every time there's a paint
            m_ForeBrush.Color = m_Parent.MetricsRedColor;
            foreBrush = m_ForeBrush;
            m_BackBrush.Color = m_Parent.MetricsBackColor;
            backBrush = m_BackBrush;
            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }

        /// <summary>
        /// The two brushes are created in the constructor and owned by this column, so they are
        /// released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ForeBrush != null)
                {
                    m_ForeBrush.Dispose();
                }
                if (m_BackBrush != null)
                {
                    m_BackBrush.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }

    public class RhoWcdmaResultMetricsAll : Agilent.SA.Graph.MetricsDisplayBase
    {
        private System.ComponentModel.Container components = null;
        private IDataDictionary m_Data;
        /// <summary>
        /// Null until Initialize runs. Activate and InActivate dereference it once the handler
        /// exists.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarkerFlag;

        private System.Windows.Forms.DataGrid m_ResultMetricsDataGrid;
        private System.Windows.Forms.DataGridTableStyle m_MetricTable;
        private System.Windows.Forms.DataGridTextBoxColumn m_Average;
        private System.Windows.Forms.DataGridTextBoxColumn m_PeakHold;
        private System.Windows.Forms.DataGridTextBoxColumn m_Header;
        private System.Windows.Forms.DataGridTextBoxColumn m_FailIndicator1;
        private System.Windows.Forms.DataGridTextBoxColumn m_FailIndicator2;

        RhoResultMetricsTable m_ResultTable;
        private System.EventHandler m_dirtyMarkerFlagChangedEventHandler;

        public RhoWcdmaResultMetricsAll()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Equivalent to calling the parameterless constructor and then Initialize(data).
        /// </summary>
        public RhoWcdmaResultMetricsAll(IDataDictionary data)
            : base()
        {
            InitializeComponent();
            Initialize(data);
        }

        public void Initialize(IDataDictionary data)
        {
            m_Data = data;
            // Overrides the designer values: Average grows from 150 to 225, row height drops from
            // 35 to 33, and the grid docks Fill instead of Left.
            AdjustSize();
            m_MetricTable.MappingName = RhoResultMetricsField.MetricTable;
            m_Header.MappingName = RhoResultMetricsField.Header;
            m_Average.MappingName = RhoResultMetricsField.Average;
            m_PeakHold.MappingName = RhoResultMetricsField.PeakHold;
            // The designer leaves both fail indicator MappingNames empty, so those columns stay
            // unbound to the table until this line runs.
            m_FailIndicator1.MappingName = RhoResultMetricsField.FailIndicator1;
            m_FailIndicator2.MappingName = RhoResultMetricsField.FailIndicator2;

            // dirty marker stuff --------------------------------------------------
            m_dirtyMarkerFlag =
                (IBooleanParameter)DDUtil.NullCheck(m_Data, "DirtyMarker");
            // The handler is created only here. Calling Activate or InActivate before Initialize
            // therefore does nothing, because the handler is still null.
            CreateEventHandlers();
        }

        private void CreateEventHandlers()
        {
            m_dirtyMarkerFlagChangedEventHandler = new EventHandler(OnDirtyMarkerFlagChanged);
        }

        private void AdjustSize()
        {
            m_Header.Width = 250;
            m_Average.Width = 225;
            m_FailIndicator1.Width = 50;
            m_PeakHold.Width = 250;
            m_FailIndicator2.Width = 50;
            m_MetricTable.PreferredRowHeight = 33;
            m_ResultMetricsDataGrid.Dock = DockStyle.Fill;
        }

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
            this.m_ResultMetricsDataGrid = new System.Windows.Forms.DataGrid();
            this.m_ResultTable = new RhoResultMetricsTable();
            this.m_MetricTable = new System.Windows.Forms.DataGridTableStyle();
            this.m_Header = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_Average = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_PeakHold = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_FailIndicator1 = new FailIndicatorDataGridTextBoxColumn(this);
            this.m_FailIndicator2 = new FailIndicatorDataGridTextBoxColumn(this);
            ((System.ComponentModel.ISupportInitialize)(this.m_ResultMetricsDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ResultTable)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ResultMetricsDataGrid
            // 
            this.m_ResultMetricsDataGrid.AllowNavigation = false;
            this.m_ResultMetricsDataGrid.AllowSorting = false;
            this.m_ResultMetricsDataGrid.BackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.BackgroundColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_ResultMetricsDataGrid.CaptionBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.CaptionFont = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ResultMetricsDataGrid.CaptionText = "Peak/Average Metrics";
            this.m_ResultMetricsDataGrid.DataMember = "";
            this.m_ResultMetricsDataGrid.DataSource = this.m_ResultTable;
            this.m_ResultMetricsDataGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_ResultMetricsDataGrid.FlatMode = true;
            this.m_ResultMetricsDataGrid.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ResultMetricsDataGrid.ForeColor = System.Drawing.Color.White;
            this.m_ResultMetricsDataGrid.GridLineColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.m_ResultMetricsDataGrid.HeaderBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.HeaderFont = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ResultMetricsDataGrid.HeaderForeColor = System.Drawing.Color.White;
            this.m_ResultMetricsDataGrid.LinkColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.Location = new System.Drawing.Point(0, 0);
            this.m_ResultMetricsDataGrid.Name = "m_ResultMetricsDataGrid";
            this.m_ResultMetricsDataGrid.ParentRowsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.ParentRowsForeColor = System.Drawing.Color.White;
            this.m_ResultMetricsDataGrid.RowHeadersVisible = false;
            this.m_ResultMetricsDataGrid.SelectionBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsDataGrid.SelectionForeColor = System.Drawing.Color.White;
            this.m_ResultMetricsDataGrid.Size = new System.Drawing.Size(800, 552);
            this.m_ResultMetricsDataGrid.TabIndex = 1;
            this.m_ResultMetricsDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_MetricTable});
            // 
            // m_ResultTable
            // 
            this.m_ResultTable.CaseSensitive = true;
            this.m_ResultTable.TableName = "MetricTable";
            // 
            // m_MetricTable
            // 
            this.m_MetricTable.AllowSorting = false;
            this.m_MetricTable.AlternatingBackColor = System.Drawing.Color.Black;
            this.m_MetricTable.BackColor = System.Drawing.Color.Black;
            this.m_MetricTable.DataGrid = this.m_ResultMetricsDataGrid;
            this.m_MetricTable.ForeColor = System.Drawing.Color.White;
            this.m_MetricTable.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_Header,
            this.m_Average,
            this.m_FailIndicator1,
            this.m_PeakHold,
            this.m_FailIndicator2});
            this.m_MetricTable.GridLineColor = System.Drawing.Color.Black;
            this.m_MetricTable.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.m_MetricTable.HeaderBackColor = System.Drawing.Color.Black;
            this.m_MetricTable.HeaderFont = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_MetricTable.HeaderForeColor = System.Drawing.Color.White;
            this.m_MetricTable.MappingName = "MetricTable";
            this.m_MetricTable.PreferredRowHeight = 35;
            this.m_MetricTable.RowHeadersVisible = false;
            // 
            // m_Header
            // 
            this.m_Header.Format = "";
            this.m_Header.FormatInfo = null;
            this.m_Header.MappingName = "Header";
            this.m_Header.Width = 250;
            // 
            // m_Average
            // 
            this.m_Average.Format = "";
            this.m_Average.FormatInfo = null;
            this.m_Average.HeaderText = "Average";
            this.m_Average.MappingName = "Average";
            this.m_Average.Width = 150;
            // 
            // m_PeakHold
            // 
            this.m_PeakHold.Format = "";
            this.m_PeakHold.FormatInfo = null;
            this.m_PeakHold.HeaderText = "Peak Hold";
            this.m_PeakHold.MappingName = "Peak Hold";
            this.m_PeakHold.Width = 250;
            // 
            // m_FailIndicator1
            // 
            this.m_FailIndicator1.Format = "";
            this.m_FailIndicator1.FormatInfo = null;
            this.m_FailIndicator1.HeaderText = "";
            this.m_FailIndicator1.MappingName = "";
            this.m_FailIndicator1.Width = 50;
            // 
            // m_FailIndicator2
            // 
            this.m_FailIndicator2.Format = "";
            this.m_FailIndicator2.FormatInfo = null;
            this.m_FailIndicator2.HeaderText = "";
            this.m_FailIndicator2.MappingName = "";
            this.m_FailIndicator2.Width = 50;
            // 
            // RhoWcdmaResultMetricsAll
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_ResultMetricsDataGrid);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "RhoWcdmaResultMetricsAll";
            this.Size = new System.Drawing.Size(776, 552);
            ((System.ComponentModel.ISupportInitialize)(this.m_ResultMetricsDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ResultTable)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Callers update the display by writing cells here, for example
        /// ResultTable.Rows[RhoResultMetricsField.Rho][RhoResultMetricsField.Average].
        /// </summary>
        public RhoResultMetricsTable ResultTable
        {
            get
            {
                return m_ResultTable;
            }
        }

        /// <summary>
        /// Removing before adding keeps a repeated Activate from subscribing twice. The direct call
        /// afterwards syncs the marker with the flag's current value, because no change event has
        /// fired yet.
        /// </summary>
        public void Activate()
        {
            if (m_dirtyMarkerFlagChangedEventHandler != null)
            {
                m_dirtyMarkerFlag.AfterValueChanged -= m_dirtyMarkerFlagChangedEventHandler;
                m_dirtyMarkerFlag.AfterValueChanged += m_dirtyMarkerFlagChangedEventHandler;
                OnDirtyMarkerFlagChanged(this, null);
            }
        }

        /// <summary>
        /// Only detaches the handler. The marker keeps whatever visibility it last had.
        /// </summary>
        public void InActivate()
        {
            if (m_dirtyMarkerFlagChangedEventHandler != null)
            {
                m_dirtyMarkerFlag.AfterValueChanged -= m_dirtyMarkerFlagChangedEventHandler;
            }
        }

        /// <summary>
        /// Reapplying every color on each paint lets changes to MetricsBackColor or
        /// MetricsTextColor show without any other notification. Setting ParentRowsForeColor to the
        /// background color keeps that text invisible.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            m_ResultMetricsDataGrid.BackColor = MetricsBackColor;
            m_ResultMetricsDataGrid.BackgroundColor = MetricsBackColor;
            m_ResultMetricsDataGrid.CaptionForeColor = MetricsTextColor;
            m_ResultMetricsDataGrid.CaptionBackColor = MetricsBackColor;
            m_ResultMetricsDataGrid.ForeColor = MetricsTextColor;
            m_ResultMetricsDataGrid.GridLineColor = MetricsBackColor;
            m_ResultMetricsDataGrid.HeaderBackColor = MetricsBackColor;
            m_ResultMetricsDataGrid.HeaderForeColor = MetricsTextColor;
            m_ResultMetricsDataGrid.LinkColor = MetricsBackColor;
            m_ResultMetricsDataGrid.ParentRowsBackColor = MetricsBackColor;
            m_ResultMetricsDataGrid.ParentRowsForeColor = MetricsBackColor;
            m_ResultMetricsDataGrid.SelectionBackColor = MetricsBackColor;
            m_ResultMetricsDataGrid.SelectionForeColor = MetricsTextColor;

            m_MetricTable.AlternatingBackColor = MetricsBackColor;
            m_MetricTable.BackColor = MetricsBackColor;
            m_MetricTable.DataGrid = m_ResultMetricsDataGrid;
            m_MetricTable.ForeColor = MetricsTextColor;
            m_MetricTable.GridLineColor = MetricsBackColor;
            m_MetricTable.HeaderBackColor = MetricsBackColor;
            m_MetricTable.HeaderForeColor = MetricsTextColor;
            this.BackColor = MetricsBackColor;
            this.ForeColor = MetricsTextColor;
        }

        /// <summary>
        /// Called with e = null from Activate, which is harmless because e is never read. The work
        /// is queued through ControlsHelper.SafeBeginInvoke rather than done in place.
        /// </summary>
        private void OnDirtyMarkerFlagChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(
                this,
                new System.Windows.Forms.MethodInvoker(
                    delegate()
                    {
                        // Invalidate(false) repaints only this control and leaves the child grid
                        // alone.
                        this.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                        this.Invalidate(false);
                    }));
        }
    }
}
