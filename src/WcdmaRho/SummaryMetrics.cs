/*
 * Shows one row of capture summary values in a DataGrid bound to a SummaryTable. The constructor
 * first runs the designer setup, which creates the grid, table, table style and slot column. It
 * then adds six SummaryGridColumnStyle columns after the slot column and registers each one in a
 * collection keyed by its column name. Finally it binds the style and every column to the table
 * through mapping names. On a theme change, the grid and style colors are reapplied in a queued
 * second pass. Callers reach the live table and the column style collection through properties.
 */
#region Using directives

using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Agilent.SA.Graph;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
	#region SummaryMetrics class
	/// <summary>
	/// Displays custom demod capture info display metrics.   
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class SummaryMetrics : Agilent.SA.Graph.MetricsDisplayBase
	{
		#region Constructor & Destructor
		public SummaryMetrics()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// InitializeColumns must run after InitializeComponent, because it adds to
			// m_SummaryTableStyle. It must also run before the mapping-name lines, because it
			// creates m_EvmColumn and the other columns those lines use.
			InitializeColumns();
			// A DataGrid applies a table style only when its MappingName equals the bound table's
			// name, and the designer left it empty. Each column likewise binds only when its
			// MappingName equals a DataColumn name from SummaryTable.ColumnNames.
			m_SummaryTableStyle.MappingName = SummaryTable.TableNames.Summary;
			m_SlotNum.MappingName = SummaryTable.ColumnNames.Slot;
			m_EvmColumn.MappingName = SummaryTable.ColumnNames.Evm;
			m_PeakCdeColumn.MappingName = SummaryTable.ColumnNames.PeakCde;
            m_CdeCodeInfoColumn.MappingName = SummaryTable.ColumnNames.CdeCodeInfo;
			m_FreqErrorColumn.MappingName = SummaryTable.ColumnNames.FreqError;
			m_CpichColumn.MappingName = SummaryTable.ColumnNames.Cpich;
            m_TotalPowerColumn.MappingName = SummaryTable.ColumnNames.TotalPower;

            // DataTable.Clear removes all rows, including the row the SummaryTable constructor
            // adds, so the grid starts with no rows.
            m_SummaryTable.Clear();								// reset the table
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // The shown code never creates components, so it can be null here.
                if (components != null)
				    components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_SummaryDataGrid = new System.Windows.Forms.DataGrid();
			this.m_SummaryTable = new SummaryTable();
			this.m_SummaryTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.m_SlotNum = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_SummaryDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_SummaryTable)).BeginInit();
			this.SuspendLayout();
			// 
			// m_SummaryDataGrid
			// 
			this.m_SummaryDataGrid.AllowNavigation = false;
			this.m_SummaryDataGrid.AllowSorting = false;
			this.m_SummaryDataGrid.AlternatingBackColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.BackColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.BackgroundColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_SummaryDataGrid.CaptionBackColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.CaptionVisible = false;
			this.m_SummaryDataGrid.DataMember = "";
			this.m_SummaryDataGrid.DataSource = m_SummaryTable;
			this.m_SummaryDataGrid.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_SummaryDataGrid.FlatMode = true;
			this.m_SummaryDataGrid.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_SummaryDataGrid.ForeColor = System.Drawing.Color.White;
			this.m_SummaryDataGrid.GridLineColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_SummaryDataGrid.HeaderBackColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.HeaderFont = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_SummaryDataGrid.HeaderForeColor = System.Drawing.Color.White;
			this.m_SummaryDataGrid.Location = new System.Drawing.Point(0, 0);
			this.m_SummaryDataGrid.Name = "m_SummaryDataGrid";
			this.m_SummaryDataGrid.ParentRowsBackColor = System.Drawing.Color.Black;
			this.m_SummaryDataGrid.ParentRowsForeColor = System.Drawing.Color.White;
			this.m_SummaryDataGrid.ParentRowsVisible = false;
			this.m_SummaryDataGrid.RowHeadersVisible = false;
			this.m_SummaryDataGrid.Size = new System.Drawing.Size(810, 584);
			this.m_SummaryDataGrid.TabIndex = 0;
			this.m_SummaryDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										  this.m_SummaryTableStyle});
			this.m_SummaryDataGrid.Tag = "";
			// 
			// m_SummaryTable
			// 
			this.m_SummaryTable.TableName = "Summary Table";
			// 
			// m_SummaryTableStyle
			// 
			this.m_SummaryTableStyle.AllowSorting = false;
			this.m_SummaryTableStyle.AlternatingBackColor = System.Drawing.Color.Black;
			this.m_SummaryTableStyle.BackColor = System.Drawing.Color.Black;
			this.m_SummaryTableStyle.DataGrid = this.m_SummaryDataGrid;
			this.m_SummaryTableStyle.ForeColor = System.Drawing.Color.White;
			this.m_SummaryTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.m_SlotNum});
			this.m_SummaryTableStyle.GridLineColor = System.Drawing.Color.Black;
			this.m_SummaryTableStyle.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_SummaryTableStyle.HeaderBackColor = System.Drawing.Color.Black;
			this.m_SummaryTableStyle.HeaderFont = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_SummaryTableStyle.HeaderForeColor = System.Drawing.Color.White;
			this.m_SummaryTableStyle.MappingName = "";
			this.m_SummaryTableStyle.RowHeadersVisible = false;
			// 
			// m_SlotNum
			// 
			this.m_SlotNum.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_SlotNum.Format = "d";
			this.m_SlotNum.FormatInfo = null;
			this.m_SlotNum.HeaderText = "Slot#";
			this.m_SlotNum.MappingName = "";
			this.m_SlotNum.NullText = "---";
			this.m_SlotNum.Width = 60;
			// 
			// SummaryMetrics
			// 
			this.Controls.Add(this.m_SummaryDataGrid);
			this.Name = "SummaryMetrics";
			this.Size = new System.Drawing.Size(760, 584);
			((System.ComponentModel.ISupportInitialize)(this.m_SummaryDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_SummaryTable)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// The order of the Add calls sets the display order after the slot column: EVM, Pk CDE,
        /// at, Freq Err, CPICH, Total Pwr. The widths 60+100+128+110+125+120+155 total 798, which
        /// fits inside the grid's 810 width.
        /// </summary>
        void InitializeColumns()
        {
            // EVM
            m_SummaryGridColumnStyles = new SummaryGridColumnStyleCollection();
            m_EvmColumn = new SummaryGridColumnStyle();
            m_EvmColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            // The "f3" format gives three decimals, so 1.23456 shows as 1.235. The other numeric
            // columns use "f2", which gives two decimals. NullText "---" is shown for empty cells.
            m_EvmColumn.Format = "f3";
            m_EvmColumn.HeaderText = SummaryTable.ColumnNames.Evm;
            m_EvmColumn.NullText = "---";
            m_EvmColumn.Width = 100;
            m_EvmColumn.MetricsDisplayBase = this;

            // The collection key is the same constant used as the header text and the mapping
            // name. Callers can therefore look up a column with
            // SummaryGridColumnStyles[SummaryTable.ColumnNames.Evm].
            m_SummaryGridColumnStyles.Add(SummaryTable.ColumnNames.Evm, m_EvmColumn);
            m_SummaryTableStyle.GridColumnStyles.Add(m_EvmColumn);	// Add column style to table display

            // Peak CDE
            m_PeakCdeColumn = new SummaryGridColumnStyle();
            m_PeakCdeColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            m_PeakCdeColumn.Format = "f2";
            m_PeakCdeColumn.HeaderText = SummaryTable.ColumnNames.PeakCde;
            m_PeakCdeColumn.NullText = "---";
            m_PeakCdeColumn.Width = 128;
            m_PeakCdeColumn.MetricsDisplayBase = this;

            m_SummaryGridColumnStyles.Add(SummaryTable.ColumnNames.PeakCde, m_PeakCdeColumn);
            m_SummaryTableStyle.GridColumnStyles.Add(m_PeakCdeColumn);	// Add column style to table display

            // CdeCodeInfo
            m_CdeCodeInfoColumn = new SummaryGridColumnStyle();
            // This column has no Format because its DataColumn holds strings.
            m_CdeCodeInfoColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            m_CdeCodeInfoColumn.NullText = "---";
            m_CdeCodeInfoColumn.HeaderText = SummaryTable.ColumnNames.CdeCodeInfo;
            m_CdeCodeInfoColumn.Width = 110;
            m_CdeCodeInfoColumn.MetricsDisplayBase = this;

            m_SummaryGridColumnStyles.Add(SummaryTable.ColumnNames.CdeCodeInfo, m_CdeCodeInfoColumn);
            m_SummaryTableStyle.GridColumnStyles.Add(m_CdeCodeInfoColumn);	// Add column style to table display

            // FreqError
            m_FreqErrorColumn = new SummaryGridColumnStyle();
            m_FreqErrorColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            m_FreqErrorColumn.Format = "f2";
            m_FreqErrorColumn.HeaderText = SummaryTable.ColumnNames.FreqError;
            m_FreqErrorColumn.NullText = "---";
            m_FreqErrorColumn.Width = 125;
            m_FreqErrorColumn.MetricsDisplayBase = this;

            m_SummaryGridColumnStyles.Add(SummaryTable.ColumnNames.FreqError, m_FreqErrorColumn);
            m_SummaryTableStyle.GridColumnStyles.Add(m_FreqErrorColumn);	// Add column style to table display

            // CPICH Power
            m_CpichColumn = new SummaryGridColumnStyle();
            m_CpichColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            m_CpichColumn.Format = "f2";
            m_CpichColumn.HeaderText = SummaryTable.ColumnNames.Cpich;
            m_CpichColumn.NullText = "---";
            m_CpichColumn.Width = 120;
            m_CpichColumn.MetricsDisplayBase = this;

            m_SummaryGridColumnStyles.Add(SummaryTable.ColumnNames.Cpich, m_CpichColumn);
            m_SummaryTableStyle.GridColumnStyles.Add(m_CpichColumn);	// Add column style to table display

            // Total Power
            m_TotalPowerColumn = new SummaryGridColumnStyle();
            m_TotalPowerColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            m_TotalPowerColumn.Format = "f2";
            m_TotalPowerColumn.HeaderText = SummaryTable.ColumnNames.TotalPower;
            m_TotalPowerColumn.NullText = "---";
            m_TotalPowerColumn.Width = 155;
            m_TotalPowerColumn.MetricsDisplayBase = this;

            m_SummaryGridColumnStyles.Add(SummaryTable.ColumnNames.TotalPower, m_TotalPowerColumn);
            m_SummaryTableStyle.GridColumnStyles.Add(m_TotalPowerColumn);	// Add column style to table display
        }

		/// <summary>
		/// Handle application theme change.  Reset to device default settings and remove any user settings  
		/// </summary>
		protected override void DoThemeChange()
		{
			// SafeBeginInvoke posts UpdateColors to the control's message queue. UpdateColors then
			// runs after this method and the base theme pass have returned, not inline.
			base.DoThemeChange();

			//Now update colors.  Need to do in a later pass than applying the theme since some colors may have been modified
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateColors));
		}

		//Update colors
		internal void UpdateColors()
		{
			//Grid Colors
			m_SummaryDataGrid.BackColor = MetricsBackColor;
            // The grid line and header back colors are set to the background color, so lines and
            // header boxes blend into it.
            m_SummaryDataGrid.BackgroundColor = MetricsBackColor;
            m_SummaryDataGrid.CaptionBackColor = MetricsBackColor;
            m_SummaryDataGrid.ForeColor = MetricsTextColor;
            m_SummaryDataGrid.GridLineColor = MetricsBackColor;
            m_SummaryDataGrid.HeaderBackColor = MetricsBackColor;
            m_SummaryDataGrid.HeaderForeColor = MetricsTextColor;
            m_SummaryDataGrid.ParentRowsBackColor = MetricsBackColor;
            m_SummaryDataGrid.ParentRowsForeColor = MetricsTextColor;

			//Summary Table Style Colors
            m_SummaryTableStyle.AlternatingBackColor = MetricsBackColor;
            m_SummaryTableStyle.BackColor = MetricsBackColor;
            m_SummaryTableStyle.ForeColor = MetricsTextColor;
            m_SummaryTableStyle.GridLineColor = MetricsBackColor;
            m_SummaryTableStyle.HeaderBackColor = MetricsBackColor;
            m_SummaryTableStyle.HeaderForeColor = MetricsTextColor;

            // The control's own background is set as well, so any area not covered by the
            // left-docked grid matches it.
            this.BackColor = MetricsBackColor;
        }
        #region properties

        /// <summary>
        /// This returns the table the grid is bound to, so rows that callers add or change appear
        /// in the grid.
        /// </summary>
        public SummaryTable CaptureSummary
        {
            get
            {
                return m_SummaryTable;
            }
        }

        /// <summary>
        /// The collection holds the six SummaryGridColumnStyle columns only; the slot column is a
        /// plain DataGridTextBoxColumn and is not included.
        /// </summary>
        public SummaryGridColumnStyleCollection SummaryGridColumnStyles
        {
            get
            {
                return m_SummaryGridColumnStyles;
            }
        }
        #endregion

		#region	Member variables

		System.ComponentModel.Container components;

		// Windows controls
        System.Windows.Forms.DataGrid	m_SummaryDataGrid;
        System.Windows.Forms.DataGridTableStyle m_SummaryTableStyle;
        System.Windows.Forms.DataGridTextBoxColumn m_SlotNum;
        SummaryTable m_SummaryTable;

        // Grid column styles
        SummaryGridColumnStyle m_EvmColumn;
        SummaryGridColumnStyle m_PeakCdeColumn;
        SummaryGridColumnStyle m_CdeCodeInfoColumn;
        SummaryGridColumnStyle m_FreqErrorColumn;
        SummaryGridColumnStyle m_CpichColumn;
        SummaryGridColumnStyle m_TotalPowerColumn;

        SummaryGridColumnStyleCollection m_SummaryGridColumnStyles;

        #endregion
    }
    #endregion
}
