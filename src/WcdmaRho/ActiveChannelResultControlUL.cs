/*
 * Shows uplink active-channel results as a header of total power, slot number, active channel
 * count and a dirty marker, above a grid with one row per active channel. SetParentMeas, called
 * from the constructor or the ParentMeas setter, supplies the data dictionary. Initialize then
 * looks up the parameters in it, so both must run before OnResultsUpdated. OnResultsUpdated
 * formats the header values, copies the OVSF and RCDE vectors into arrays and hands everything to
 * UpdateResults. When DisplayUtilities.IsPrachPreambleEVM reports true, UpdateResults blanks the
 * slot and channel fields and empties the table instead of filling it.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.DemodMeasUtil;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Summary description for ActiveChannelResultControl.
	/// </summary>
    [DesignerCategory("")]
    public class ActiveChannelResultControlUL : ResultControl, IActiveChannelResultControl, IResultControl
    {
        #region Constant Data Fields.
        /// <summary>
        /// Shown in the slot and channel-count labels while IsPrachPreambleEVM reports true.
        /// </summary>
        private const string INVALID_TEXT = "---";
        #endregion

        #region Data Fields.
        private QpskEvm.IEvmMeasurement m_ParentMeas;
        private	IDataDictionary			m_Data;
        /// <summary>
        /// Number of rows currently in the table; UpdateActiveChannelTable compares the new channel
        /// count with it to choose between rebuilding and overwriting.
        /// </summary>
        private int m_SavedNumOfActiveChs;

        private IAmplitudeParameter m_totalPower;
        private IIntParameter m_slotNumber;
        private IIntParameter m_activeChNumber;
        private IIntParameter m_measOffset;
        private IBooleanParameter m_dirtyMarkerFlag;
        private SAListParameter<double> m_ovsfResultsListParam;
        private SAListParameter<double> m_rcdeResultsListParam;

        private double[] m_ovsfResults;
        private double[] m_rcdeResults;
        #endregion

        #region Constructor(s).
        public ActiveChannelResultControlUL() : base()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            // The designer gave the column styles mapping names such as "IqPart" and "Channel
            // Power", which differ from the data column names "I/Q" and "Power(dB)"; these lines
            // rebind each style to its column's real name so the grid shows the values.
            m_ActiveChTableStyle.MappingName = m_ActiveChannelDataTable.TableName;
            m_CodeColumn.MappingName = m_Code.ColumnName;
            m_PowerColumn.MappingName = m_ChannelPower.ColumnName;
            m_CdeColumn.MappingName = m_Cde.ColumnName;
            m_IqPartColumn.MappingName = m_IqPart.ColumnName;
            m_RCdeColumn.MappingName = m_RCde.ColumnName;
        }

        public ActiveChannelResultControlUL(QpskEvm.IEvmMeasurement theMeas) : this()
        {
            // A null measurement is ignored, so m_Data stays unset and Initialize must not be
            // called until a measurement is supplied.
            SetParentMeas(theMeas);
        }
        #endregion

        public void Initialize()
        {
            // Each lookup reads m_Data, so SetParentMeas must already have run with a non-null
            // measurement.
            m_totalPower = m_Data.SafeGet<IAmplitudeParameter>("Total Power Meas Offset");
            m_slotNumber = m_Data.SafeGet<IIntParameter>("First Slot Number");
            m_measOffset = m_Data.SafeGet<IIntParameter>("Meas Offset");
            m_activeChNumber = m_Data.SafeGet<IIntParameter>("Number of Active Channels Meas Offset");
            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_ovsfResultsListParam = m_Data.SafeGet<SAListParameter<double>>("OVSF Results Vector");
            m_rcdeResultsListParam = m_Data.SafeGet<SAListParameter<double>>("Active RCDE Channel List Trace Vector");
        }

        #region Windows.Forms Class Composition Designer Generated Code
        private System.Windows.Forms.Panel m_Panel;
        private System.Windows.Forms.Panel m_PowerInfoPanel;
        private System.Windows.Forms.Label m_TotalPowerLabel;
        private System.Windows.Forms.Label m_SlotNum;
        private System.Windows.Forms.Label m_ActiveChannelsLabel;
        private System.Windows.Forms.Label m_dirtyMarker;
        private ActiveChannelDataGrid m_ActiveChannelDataGrid;
        private System.Windows.Forms.DataGridTableStyle m_ActiveChTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn m_CodeColumn;
		private System.Windows.Forms.DataGridTextBoxColumn m_PowerColumn;
		private System.Windows.Forms.DataGridTextBoxColumn m_CdeColumn;
		private System.Windows.Forms.DataGridTextBoxColumn m_RCdeColumn;

		private System.Data.DataSet	   m_ActiveChannelDataSet;
		private System.Data.DataTable m_ActiveChannelDataTable;

		private System.Data.DataColumn    m_Code;
		private System.Data.DataColumn    m_IqPart;
		private System.Data.DataColumn    m_ChannelPower;
		private System.Data.DataColumn    m_Cde;
        private System.Data.DataColumn    m_RCde;
        
		private System.Data.DataView m_ActiveChannelDataView;
        private System.Windows.Forms.Label m_TotalPowerValue;
        private System.Windows.Forms.Label m_SlotNumValue;
        private System.Windows.Forms.Label m_ActiveChNumValue;
		private System.Windows.Forms.DataGridTextBoxColumn m_IqPartColumn;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">flag determining disposal of resources</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Windows.Forms Class Composition Designer support
		/// </summary>
		private void InitializeComponent()   
		{
			this.m_Panel = new System.Windows.Forms.Panel();
			this.m_ActiveChannelDataGrid = new ActiveChannelDataGrid();
			this.m_ActiveChannelDataView = new System.Data.DataView();
			this.m_ActiveChannelDataTable = new System.Data.DataTable();
			this.m_Code = new System.Data.DataColumn();
			this.m_IqPart = new System.Data.DataColumn();
			this.m_ChannelPower = new System.Data.DataColumn();
			this.m_Cde = new System.Data.DataColumn();
			this.m_RCde = new System.Data.DataColumn();
			this.m_ActiveChTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.m_CodeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_IqPartColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_PowerColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_CdeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_RCdeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_PowerInfoPanel = new System.Windows.Forms.Panel();
			this.m_TotalPowerLabel = new System.Windows.Forms.Label();
			this.m_TotalPowerValue = new System.Windows.Forms.Label();
			this.m_SlotNum = new System.Windows.Forms.Label();
			this.m_SlotNumValue = new System.Windows.Forms.Label();
			this.m_ActiveChannelsLabel = new System.Windows.Forms.Label();
			this.m_ActiveChNumValue = new System.Windows.Forms.Label();
			this.m_dirtyMarker = new System.Windows.Forms.Label();
			this.m_ActiveChannelDataSet = new System.Data.DataSet();
			this.m_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataTable)).BeginInit();
			this.m_PowerInfoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Size = new System.Drawing.Size(913, 496);
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.m_ActiveChannelDataGrid);
			this.m_Panel.Controls.Add(this.m_PowerInfoPanel);
			this.m_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Panel.Location = new System.Drawing.Point(0, 0);
			this.m_Panel.Name = "m_Panel";
			this.m_Panel.Size = new System.Drawing.Size(913, 496);
			this.m_Panel.TabIndex = 1;
			// 
			// m_ActiveChannelDataGrid
			// 
			this.m_ActiveChannelDataGrid.AlternatingBackColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.BackColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.BackgroundColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_ActiveChannelDataGrid.CaptionVisible = false;
			this.m_ActiveChannelDataGrid.DataMember = "";
			this.m_ActiveChannelDataGrid.DataSource = this.m_ActiveChannelDataView;
			this.m_ActiveChannelDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ActiveChannelDataGrid.FlatMode = true;
			this.m_ActiveChannelDataGrid.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ActiveChannelDataGrid.ForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelDataGrid.GridLineColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_ActiveChannelDataGrid.HeaderBackColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.HeaderForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelDataGrid.Location = new System.Drawing.Point(0, 64);
			this.m_ActiveChannelDataGrid.Name = "m_ActiveChannelDataGrid";
			this.m_ActiveChannelDataGrid.ParentRowsBackColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.ParentRowsForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelDataGrid.ParentRowsVisible = false;
			this.m_ActiveChannelDataGrid.PreferredColumnWidth = 200;
			this.m_ActiveChannelDataGrid.RowHeadersVisible = false;
			this.m_ActiveChannelDataGrid.Size = new System.Drawing.Size(913, 432);
			this.m_ActiveChannelDataGrid.TabIndex = 1;
			this.m_ActiveChannelDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																												this.m_ActiveChTableStyle});
			// 
			// m_ActiveChannelDataView
			// 
			this.m_ActiveChannelDataView.Table = this.m_ActiveChannelDataTable;
			// 
			// m_ActiveChannelDataTable
			// 
			this.m_ActiveChannelDataTable.Columns.AddRange(new System.Data.DataColumn[] {
																							this.m_Code,
																							this.m_IqPart,
																							this.m_ChannelPower,
																							this.m_Cde,
																							this.m_RCde});
			this.m_ActiveChannelDataTable.Constraints.AddRange(new System.Data.Constraint[] {
																								new System.Data.UniqueConstraint("Constraint1", new string[] {
																																								 "CDE(dB)",
																																								 "Code",
																																								 "I/Q",
																																								 "Power(dB)",
																																								 "RCDE(dB)"}, true)});
			this.m_ActiveChannelDataTable.PrimaryKey = new System.Data.DataColumn[] {
																						this.m_Cde,
																						this.m_Code,
																						this.m_IqPart,
																						this.m_ChannelPower,
																						this.m_RCde};
			this.m_ActiveChannelDataTable.TableName = "ActiveChannelDataTable";
			// 
			// m_Code
			// 
			this.m_Code.AllowDBNull = false;
			this.m_Code.Caption = "Code";
			this.m_Code.ColumnName = "Code";
			// 
			// m_IqPart
			// 
			this.m_IqPart.AllowDBNull = false;
			this.m_IqPart.Caption = "I/Q";
			this.m_IqPart.ColumnName = "I/Q";
			this.m_IqPart.DefaultValue = "\"\"";
			// 
			// m_ChannelPower
			// 
			this.m_ChannelPower.AllowDBNull = false;
			this.m_ChannelPower.Caption = "Power(dB)";
			this.m_ChannelPower.ColumnName = "Power(dB)";
			this.m_ChannelPower.DataType = typeof(double);
			// 
			// m_Cde
			// 
			this.m_Cde.AllowDBNull = false;
			this.m_Cde.Caption = "CDE(dB)";
			this.m_Cde.ColumnName = "CDE(dB)";
			this.m_Cde.DataType = typeof(double);
			// 
			// m_RCde
			// 
			this.m_RCde.AllowDBNull = false;
			this.m_RCde.Caption = "RCDE(dB)";
			this.m_RCde.ColumnName = "RCDE(dB)";
			this.m_RCde.DataType = typeof(double);
			// 
			// m_ActiveChTableStyle
			// 
			this.m_ActiveChTableStyle.AllowSorting = false;
			this.m_ActiveChTableStyle.AlternatingBackColor = System.Drawing.Color.Black;
			this.m_ActiveChTableStyle.BackColor = System.Drawing.Color.Black;
			this.m_ActiveChTableStyle.DataGrid = this.m_ActiveChannelDataGrid;
            this.m_ActiveChTableStyle.ForeColor = System.Drawing.Color.White;
			this.m_ActiveChTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																													this.m_CodeColumn,
																													this.m_IqPartColumn,
																													this.m_PowerColumn,
																													this.m_CdeColumn,
																													this.m_RCdeColumn});
			this.m_ActiveChTableStyle.GridLineColor = System.Drawing.Color.Black;
			this.m_ActiveChTableStyle.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_ActiveChTableStyle.HeaderBackColor = System.Drawing.Color.Black;
			this.m_ActiveChTableStyle.HeaderForeColor = System.Drawing.Color.White;
			this.m_ActiveChTableStyle.PreferredColumnWidth = 200;
			this.m_ActiveChTableStyle.RowHeadersVisible = false;
			// 
			// m_CodeColumn
			// 
			this.m_CodeColumn.Format = "";
			this.m_CodeColumn.FormatInfo = null;
			this.m_CodeColumn.HeaderText = "Code";
			this.m_CodeColumn.MappingName = "Code";
			this.m_CodeColumn.Width = 200;
			// 
			// m_IqPartColumn
			// 
			this.m_IqPartColumn.Format = "";
			this.m_IqPartColumn.FormatInfo = null;
			this.m_IqPartColumn.HeaderText = "I/Q";
			this.m_IqPartColumn.MappingName = "IqPart";
			this.m_IqPartColumn.Width = 40;
			// 
			// m_PowerColumn
			// 
			this.m_PowerColumn.Format = "f2";
			this.m_PowerColumn.FormatInfo = null;
			this.m_PowerColumn.HeaderText = "Power(dB)";
			this.m_PowerColumn.MappingName = "Channel Power";
			this.m_PowerColumn.Width = 200;
			// 
			// m_CdeColumn
			// 
			this.m_CdeColumn.Format = "f2";
			this.m_CdeColumn.FormatInfo = null;
			this.m_CdeColumn.HeaderText = "CDE(dB)";
			this.m_CdeColumn.MappingName = "CDE";
			this.m_CdeColumn.Width = 200;
			// 
			// m_RCdeColumn
			// 
			this.m_RCdeColumn.Format = "f2";
			this.m_RCdeColumn.FormatInfo = null;
			this.m_RCdeColumn.HeaderText = "RCDE(dB)";
			this.m_RCdeColumn.MappingName = "RCDE";
			this.m_RCdeColumn.Width = 200;
			// 
			// m_PowerInfoPanel
			// 
			this.m_PowerInfoPanel.BackColor = System.Drawing.Color.Black;
			this.m_PowerInfoPanel.Controls.Add(this.m_TotalPowerLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_TotalPowerValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_SlotNum);
			this.m_PowerInfoPanel.Controls.Add(this.m_SlotNumValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_ActiveChannelsLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_ActiveChNumValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_dirtyMarker);
			this.m_PowerInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_PowerInfoPanel.ForeColor = System.Drawing.Color.White;
			this.m_PowerInfoPanel.Location = new System.Drawing.Point(0, 0);
			this.m_PowerInfoPanel.Name = "m_PowerInfoPanel";
			this.m_PowerInfoPanel.Size = new System.Drawing.Size(913, 64);
			this.m_PowerInfoPanel.TabIndex = 0;
			// 
			// m_TotalPowerLabel
			// 
			this.m_TotalPowerLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_TotalPowerLabel.Location = new System.Drawing.Point(8, 8);
			this.m_TotalPowerLabel.Name = "m_TotalPowerLabel";
			this.m_TotalPowerLabel.Size = new System.Drawing.Size(160, 24);
			this.m_TotalPowerLabel.TabIndex = 0;
			this.m_TotalPowerLabel.Text = "Total Power:";
            this.m_TotalPowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
			// m_TotalPowerValue.
			// 
			this.m_TotalPowerValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_TotalPowerValue.Location = new System.Drawing.Point(175, 8);
			this.m_TotalPowerValue.Name = "m_TotalPowerValue";
			this.m_TotalPowerValue.Size = new System.Drawing.Size(160, 24);
			this.m_TotalPowerValue.TabIndex = 0;
			this.m_TotalPowerValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SlotNum
			// 
			this.m_SlotNum.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_SlotNum.Location = new System.Drawing.Point(344, 8);
			this.m_SlotNum.Name = "m_SlotNum";
			this.m_SlotNum.Size = new System.Drawing.Size(88, 24);
			this.m_SlotNum.TabIndex = 0;
			this.m_SlotNum.Text = "Slot #:";
		    this.m_SlotNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
			// m_SlotNumValue
			// 
			this.m_SlotNumValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_SlotNumValue.Location = new System.Drawing.Point(440, 8);
			this.m_SlotNumValue.Name = "m_SlotNumValue";
			this.m_SlotNumValue.Size = new System.Drawing.Size(88, 24);
			this.m_SlotNumValue.TabIndex = 0;
			this.m_SlotNumValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ActiveChannelsLabel
			// 
			this.m_ActiveChannelsLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ActiveChannelsLabel.Location = new System.Drawing.Point(8, 40);
			this.m_ActiveChannelsLabel.Name = "m_ActiveChannelsLabel";
			this.m_ActiveChannelsLabel.Size = new System.Drawing.Size(160, 24);
			this.m_ActiveChannelsLabel.TabIndex = 0;
			this.m_ActiveChannelsLabel.Text = "Active Channels:";
            this.m_ActiveChannelsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
			// m_ActiveChNumValue
			// 
			this.m_ActiveChNumValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ActiveChNumValue.Location = new System.Drawing.Point(176, 40);
			this.m_ActiveChNumValue.Name = "m_ActiveChNumValue";
			this.m_ActiveChNumValue.Size = new System.Drawing.Size(88, 24);
			this.m_ActiveChNumValue.TabIndex = 0;
	        this.m_ActiveChNumValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
			// m_dirtyMarker
			// 
			this.m_dirtyMarker.Font = new System.Drawing.Font("Arial", 30);
            this.m_dirtyMarker.ForeColor = System.Drawing.Color.Yellow;
			this.m_dirtyMarker.Location = new System.Drawing.Point(813, 20);
			this.m_dirtyMarker.Name = "m_dirtyMarker";
			this.m_dirtyMarker.Size = new System.Drawing.Size(40, 40);
			this.m_dirtyMarker.TabIndex = 0;
			this.m_dirtyMarker.Text = "*";
			this.m_dirtyMarker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ActiveChannelDataSet
			// 
			this.m_ActiveChannelDataSet.DataSetName = "NewDataSet";
			this.m_ActiveChannelDataSet.Locale = new System.Globalization.CultureInfo("en-US");
			this.m_ActiveChannelDataSet.Tables.AddRange(new System.Data.DataTable[] {
																						this.m_ActiveChannelDataTable});
			// 
			// ActiveChannelResultControlUL
			// 
			this.Controls.Add(this.m_Panel);
			this.Name = "ActiveChannelResultControlUL";
			this.Size = new System.Drawing.Size(913, 496);
			this.Controls.SetChildIndex(this.m_Panel, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.m_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataTable)).EndInit();
			this.m_PowerInfoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_ActiveChannelDataSet)).EndInit();
			this.ResumeLayout(false);
        }
        #endregion


        private void SetParentMeas(QpskEvm.IEvmMeasurement theMeas)
        {
            // Null leaves the previous measurement and dictionary in place.
            if (theMeas != null)
            {
                m_ParentMeas = theMeas;
                // Initialize reads every parameter from this dictionary.
                m_Data = m_ParentMeas.DataDictionary;
            }
        }


        #region Window Event Handlers/Callback methods

        public void OnResultsUpdated(object sender, EventArgs e)
		{
			OnResultsUpdated();
		}

		public void OnResultsUpdated()	
		{	
            // The format strings are set before FormattedValue is read, so the power shows two
            // decimals with a dBm suffix and the count shows as a plain integer.
            m_totalPower.FormatString = "{0:F2}dBm";
            m_activeChNumber.FormatString = "{0:D}";

            // The slot shown is the first slot number plus the measurement offset; for example,
            // first slot 3 with offset 2 displays 5.
            int slotNumber = m_slotNumber.Value + m_measOffset.Value;

            // Both vectors are copied into the reused array fields, which then become the
            // per-channel input to UpdateActiveChannelTable.
            WcdmaCommonUtil.CopyToArray(m_ovsfResultsListParam.Value, ref m_ovsfResults);
            WcdmaCommonUtil.CopyToArray(m_rcdeResultsListParam.Value, ref m_rcdeResults);

			UpdateResults(m_totalPower.FormattedValue,
                slotNumber.ToString(),
                m_activeChNumber.FormattedValue,
                m_ovsfResults,
                m_rcdeResults,
                m_dirtyMarkerFlag.Value);
		}

        #endregion
        

        private void UpdateResults(string totalPower, string slotNumber, 
            string activeChNumber, double[] activeChInfo, double[] activeRCdeInfo, bool dirtyMarkerFlag)
		{
            // Slot number and channel count are not meaningful in PRACH preamble EVM mode, so the
            // placeholder text is shown instead.
            if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
            {
                m_SlotNumValue.Text = slotNumber;
                m_ActiveChNumValue.Text = activeChNumber;
            }
            else
            {
                m_SlotNumValue.Text = INVALID_TEXT;
                m_ActiveChNumValue.Text = INVALID_TEXT;
            }
			m_TotalPowerValue.Text = totalPower;
            
            //1. diplay dirty marker if necessary
            m_dirtyMarker.Visible = dirtyMarkerFlag;
            
            //2. start to display active channel evm results
            //clear this active channel table first if it's in PRACH preamble mode
            if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
            {
                UpdateActiveChannelTable(activeChInfo, activeRCdeInfo);
            }
            else
            {
                m_ActiveChannelDataTable.Clear();
                // Resetting the saved count to zero makes the next non-PRACH update rebuild the
                // rows instead of indexing rows that no longer exist.
                m_SavedNumOfActiveChs = 0;
            }
        }

        private void UpdateActiveChannelTable(double[] activeChInfo, double[] activeRCdeInfo)
        {
            // Each channel takes five doubles in the OVSF vector: the group starting at i*5 gives
            // the code info, offset 2 the I/Q part, offset 3 the power and offset 4 the CDE.
            // Integer division drops a trailing partial group, so 17 values give 3 channels.
            int channelNumber = activeChInfo.Length / 5;
            if (channelNumber != m_SavedNumOfActiveChs)
            {
                //total active number changes since last update
                //we need update row by row
                m_ActiveChannelDataTable.Clear();
                // The primary key spans all five columns, so Rows.Add rejects a row that matches
                // an existing row in every column.
                for (int i = 0; i < channelNumber; i++)
                {
                    System.Data.DataRow theRow = m_ActiveChannelDataTable.NewRow();

                    theRow[m_Code] = WcdmaCommonUtil.CreateCodeInfo(activeChInfo, i * 5);
                    theRow[m_IqPart] = WcdmaCommonUtil.CreateIqPartInfo(activeChInfo[i * 5 + 2]);
                    theRow[m_ChannelPower] = activeChInfo[i * 5 + 3];
                    theRow[m_Cde] = activeChInfo[i * 5 + 4];
                    // The RCDE value comes from offset 3 of the same five-wide group in the RCDE
                    // vector, so that vector must hold at least as many groups as the OVSF vector.
                    // For channel 2, this reads index 13.
                    theRow[m_RCde] = activeRCdeInfo[i * 5 + 3];

                    m_ActiveChannelDataTable.Rows.Add(theRow);
                }
                m_SavedNumOfActiveChs = channelNumber;
            }
            else
            {
                // With an unchanged channel count, the existing rows are overwritten in place.
                // Rows.Count therefore equals channelNumber, and the indexing stays in range.
                for (int i = 0; i < channelNumber; i++)
                {
                    m_ActiveChannelDataTable.Rows[i][m_Code] = WcdmaCommonUtil.CreateCodeInfo(activeChInfo, i * 5);
                    m_ActiveChannelDataTable.Rows[i][m_IqPart] = WcdmaCommonUtil.CreateIqPartInfo(activeChInfo[i * 5 + 2]);
                    m_ActiveChannelDataTable.Rows[i][m_ChannelPower] = activeChInfo[i * 5 + 3];
                    m_ActiveChannelDataTable.Rows[i][m_Cde] = activeChInfo[i * 5 + 4];
                    m_ActiveChannelDataTable.Rows[i][m_RCde] = activeRCdeInfo[i * 5 + 3];
                }
            }
        }

        public QpskEvm.IEvmMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
            // Goes through SetParentMeas, so assigning null keeps the current measurement.
            set { SetParentMeas(value); }
        }
        public ActiveChannelDataGrid ActiveChDataGrid
        {
            get { return m_ActiveChannelDataGrid; }
        }

        #region IResultsControl Members

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Drops only the reference to the OVSF array; the RCDE array and the table contents
            // are left unchanged.
            m_ovsfResults = null;
        }

        #endregion
    }
}
