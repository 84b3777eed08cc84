/*
 * Shows downlink active-channel results: a header of labels for total power, slot number, PSCH and
 * SSCH power and active channel count, above a grid listing each active channel's code, power, CDE
 * and RCDE. A measurement passed to the constructor or to ParentMeas supplies the data dictionary.
 * Initialize then looks up the named result parameters in it, so it must run after a measurement
 * is set and before the first OnResultsUpdated. Each results update formats the scalar values,
 * copies the two result vectors into arrays and fills the header labels. The table's rows are
 * recreated only when the channel count changes; otherwise the existing rows are overwritten in
 * place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using InstConfigurationTypes;
using Agilent.Uxd;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using WcdmaMeasPluginResults;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Application.Controls;
using Kc = Keysight.Ccl.Api;     // Shorten namespace with an alias

namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Active channel result control for DL.
	/// </summary>
	[global::System.ComponentModel.DesignerCategory("")]
	public class ActiveChannelResultControlDL : ResultControl, IActiveChannelResultControl{
		#region private members
		/// <summary>
		/// Channel count of the rows now in the table; it starts at 0, so the first update with any
		/// channels builds the rows.
		/// </summary>
		private int m_SavedNumOfActiveChs;
		private IEvmMeasurement   m_ParentMeas;
		private IDataDictionary   m_Data;
		private Panel m_Panel;
		private Panel m_PowerInfoPanel;
		private Label m_TotalPowerLabel;
		private Label m_SchLabel;
		private Label m_PschLabel;
		private Label m_SlotNum;
		private Label m_SschLabel;
		private Label m_ActiveChannelsLabel;
		private Label m_dirtyMarker;
		private ActiveChannelDataGrid m_ActiveChannelDataGrid;
		private DataGridTableStyle m_ActiveChTableStyle;
		private DataGridTextBoxColumn m_CodeColumn;
		private DataGridTextBoxColumn m_PowerColumn;
		private DataGridTextBoxColumn m_CdeColumn;
		private DataGridTextBoxColumn m_RCdeColumn;
		private DataSet m_ActiveChannelDataSet;
		private DataTable m_ActiveChannelDataTable;
		private DataColumn m_Code;
		private DataColumn m_ChannelPower;
		private DataColumn m_Cde;
		private DataColumn m_RCde;
		private DataView m_ActiveChannelDataView;
		private Label m_TotalPowerValue;
		private Label m_SlotNumValue;
		private Label m_PschValue;
		private Label m_SschValue;
		private Label m_ActiveChNumValue;
		private IAmplitudeParameter m_totalPower;
		private IIntParameter m_slotNumber;
		private IAmplitudeParameter m_pschPower;
		private IAmplitudeParameter m_sschPower;
		private IIntParameter m_activeChNumber;
		private IIntParameter m_measOffset;
		private IBooleanParameter m_dirtyMarkerFlag;
		private SAListParameter<double> m_ovsfResultsListParam;
		private SAListParameter<double> m_rcdeResultsListParam;
		/// <summary>
		/// Passed by ref to CopyToArray on every update, which fills them from the OVSF and RCDE
		/// list parameters.
		/// </summary>
		private double[] m_ovsfResults = null;
		private double[] m_rcdeResults = null;
		private delegate void UpdateResultsDel(string totalPower, string slotNumber, string pschPower, string sschPower,  string activeChNumber,  double[] activeChInfo, bool dirtyMarkerFlag);
		private System.ComponentModel.IContainer components = null;

		#endregion //private members
		#region constructors and destructors

		public ActiveChannelResultControlDL()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Override default name with PluginResults column names
			m_ActiveChTableStyle.MappingName = m_ActiveChannelDataTable.TableName; 
			// The designer gives the column styles mapping names ("Channel Power", "CDE", "RCDE")
			// that differ from the DataTable column names ("Power(dB)" and so on). A DataGrid
			// column style binds only to the column whose name equals its MappingName, so these
			// assignments are what let the power, CDE and RCDE cells show data.
			m_CodeColumn.MappingName = m_Code.ColumnName;
			m_PowerColumn.MappingName = m_ChannelPower.ColumnName;
			m_CdeColumn.MappingName = m_Cde.ColumnName;
			m_RCdeColumn.MappingName = m_RCde.ColumnName;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="theMeas">meas object this control is attached to.</param>
		public ActiveChannelResultControlDL(IEvmMeasurement theMeas) : this()
		{
			// Provide the result control a reference to the measurement object. 
			// This references the instance on which this activity was invoked. 
			SetParentMeas(theMeas);
		}

		#endregion //constructors and destructors
		#region public   methods

		/// <summary>
		/// Reads m_Data, which SetParentMeas sets only when it is given a non-null measurement, so
		/// a measurement must be attached first.
		/// </summary>
		public void Initialize()
		{
			m_totalPower = m_Data.SafeGet<IAmplitudeParameter>("Total Power Meas Offset");
			m_slotNumber = m_Data.SafeGet<IIntParameter>("First Slot Number");
			m_measOffset = m_Data.SafeGet<IIntParameter>("Meas Offset");
			m_pschPower = m_Data.SafeGet<IAmplitudeParameter>("Unnormalized PSCH");
			m_sschPower = m_Data.SafeGet<IAmplitudeParameter>("Unnormalized SSCH");
			m_activeChNumber = m_Data.SafeGet<IIntParameter>("Number of Active Channels Meas Offset");
			m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");  
			m_ovsfResultsListParam = m_Data.SafeGet<SAListParameter<double>>("OVSF Results Vector");
			m_rcdeResultsListParam = m_Data.SafeGet<SAListParameter<double>>("Active RCDE Channel List Trace Vector");
			IBooleanParameter hspa = m_Data.SafeGet<IBooleanParameter>("Hspa Plus Enable");
			// With HSPA+ off, the RCDE column is hidden by giving it zero width; its DataTable
			// column is still filled on every update.
			if (!(hspa.Value))
			{
				m_RCdeColumn.Width = 0;
			}
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion //public   methods
		#region private  methods

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_Panel = new System.Windows.Forms.Panel();
			this.m_ActiveChannelDataGrid = new ActiveChannelDataGrid();
			this.m_ActiveChannelDataView = new System.Data.DataView();
			this.m_ActiveChannelDataTable = new System.Data.DataTable();
			this.m_Code = new System.Data.DataColumn();
			this.m_ChannelPower = new System.Data.DataColumn();
			this.m_Cde = new System.Data.DataColumn();
			this.m_ActiveChTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.m_CodeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_PowerColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_CdeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.m_PowerInfoPanel = new System.Windows.Forms.Panel();
			this.m_TotalPowerLabel = new System.Windows.Forms.Label();
			this.m_TotalPowerValue = new System.Windows.Forms.Label();
			this.m_SchLabel = new System.Windows.Forms.Label();
			this.m_PschLabel = new System.Windows.Forms.Label();
			this.m_SlotNum = new System.Windows.Forms.Label();
			this.m_SlotNumValue = new System.Windows.Forms.Label();
			this.m_SschLabel = new System.Windows.Forms.Label();
			this.m_ActiveChannelsLabel = new System.Windows.Forms.Label();
			this.m_PschValue = new System.Windows.Forms.Label();
			this.m_SschValue = new System.Windows.Forms.Label();
			this.m_ActiveChNumValue = new System.Windows.Forms.Label();
			this.m_dirtyMarker = new System.Windows.Forms.Label();
			this.m_ActiveChannelDataSet = new System.Data.DataSet();
			this.m_RCde = new System.Data.DataColumn();
			this.m_RCdeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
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
			this._border.Size = new System.Drawing.Size(768, 496);
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.m_ActiveChannelDataGrid);
			this.m_Panel.Controls.Add(this.m_PowerInfoPanel);
			this.m_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Panel.Location = new System.Drawing.Point(0, 0);
			this.m_Panel.Name = "m_Panel";
			this.m_Panel.Size = new System.Drawing.Size(768, 496);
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
			this.m_ActiveChannelDataGrid.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_ActiveChannelDataGrid.ForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelDataGrid.GridLineColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.m_ActiveChannelDataGrid.HeaderBackColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.HeaderForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelDataGrid.Location = new System.Drawing.Point(0, 104);
			this.m_ActiveChannelDataGrid.Name = "m_ActiveChannelDataGrid";
			this.m_ActiveChannelDataGrid.ParentRowsBackColor = System.Drawing.Color.Black;
			this.m_ActiveChannelDataGrid.ParentRowsForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelDataGrid.ParentRowsVisible = false;
			this.m_ActiveChannelDataGrid.PreferredColumnWidth = 200;
			this.m_ActiveChannelDataGrid.RowHeadersVisible = false;
			this.m_ActiveChannelDataGrid.Size = new System.Drawing.Size(768, 392);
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
			this.m_ChannelPower,
			this.m_Cde,
			this.m_RCde});
			this.m_ActiveChannelDataTable.TableName = "ActiveChannelDataTable";
			// 
			// m_Code
			// 
			this.m_Code.Caption = "Code";
			this.m_Code.ColumnName = "Code";
			// 
			// m_ChannelPower
			// 
			this.m_ChannelPower.Caption = "Power(dB)";
			this.m_ChannelPower.ColumnName = "Power(dB)";
			this.m_ChannelPower.DataType = typeof(double);
			// 
			// m_Cde
			// 
			this.m_Cde.Caption = "CDE(dB)";
			this.m_Cde.ColumnName = "CDE(dB)";
			this.m_Cde.DataType = typeof(double);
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
			// m_PowerInfoPanel
			// 
			this.m_PowerInfoPanel.BackColor = System.Drawing.Color.Black;
			this.m_PowerInfoPanel.Controls.Add(this.m_TotalPowerLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_TotalPowerValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_SchLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_PschLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_SlotNum);
			this.m_PowerInfoPanel.Controls.Add(this.m_SlotNumValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_SschLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_ActiveChannelsLabel);
			this.m_PowerInfoPanel.Controls.Add(this.m_PschValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_SschValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_ActiveChNumValue);
			this.m_PowerInfoPanel.Controls.Add(this.m_dirtyMarker);
			this.m_PowerInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_PowerInfoPanel.ForeColor = System.Drawing.Color.White;
			this.m_PowerInfoPanel.Location = new System.Drawing.Point(0, 0);
			this.m_PowerInfoPanel.Name = "m_PowerInfoPanel";
			this.m_PowerInfoPanel.Size = new System.Drawing.Size(768, 104);
			this.m_PowerInfoPanel.TabIndex = 0;
			// 
			// m_TotalPowerLabel
			// 
			this.m_TotalPowerLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_TotalPowerLabel.Location = new System.Drawing.Point(8, 8);
			this.m_TotalPowerLabel.Name = "m_TotalPowerLabel";
			this.m_TotalPowerLabel.Size = new System.Drawing.Size(160, 24);
			this.m_TotalPowerLabel.TabIndex = 0;
			this.m_TotalPowerLabel.Text = "Total Power:";
			this.m_TotalPowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_TotalPowerValue
			// 
			this.m_TotalPowerValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_TotalPowerValue.Location = new System.Drawing.Point(175, 8);
			this.m_TotalPowerValue.Name = "m_TotalPowerValue";
			this.m_TotalPowerValue.Size = new System.Drawing.Size(160, 24);
			this.m_TotalPowerValue.TabIndex = 0;
			this.m_TotalPowerValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SchLabel
			// 
			this.m_SchLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SchLabel.Location = new System.Drawing.Point(8, 40);
			this.m_SchLabel.Name = "m_SchLabel";
			this.m_SchLabel.Size = new System.Drawing.Size(72, 24);
			this.m_SchLabel.TabIndex = 0;
			this.m_SchLabel.Text = "SCH";
			this.m_SchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_PschLabel
			// 
			this.m_PschLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_PschLabel.Location = new System.Drawing.Point(96, 40);
			this.m_PschLabel.Name = "m_PschLabel";
			this.m_PschLabel.Size = new System.Drawing.Size(72, 24);
			this.m_PschLabel.TabIndex = 0;
			this.m_PschLabel.Text = "PSCH:";
			this.m_PschLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SlotNum
			// 
			this.m_SlotNum.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SlotNum.Location = new System.Drawing.Point(344, 8);
			this.m_SlotNum.Name = "m_SlotNum";
			this.m_SlotNum.Size = new System.Drawing.Size(88, 24);
			this.m_SlotNum.TabIndex = 0;
			this.m_SlotNum.Text = "Slot #:";
			this.m_SlotNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SlotNumValue
			// 
			this.m_SlotNumValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SlotNumValue.Location = new System.Drawing.Point(440, 8);
			this.m_SlotNumValue.Name = "m_SlotNumValue";
			this.m_SlotNumValue.Size = new System.Drawing.Size(88, 24);
			this.m_SlotNumValue.TabIndex = 0;
			this.m_SlotNumValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SschLabel
			// 
			this.m_SschLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SschLabel.Location = new System.Drawing.Point(344, 40);
			this.m_SschLabel.Name = "m_SschLabel";
			this.m_SschLabel.Size = new System.Drawing.Size(72, 24);
			this.m_SschLabel.TabIndex = 0;
			this.m_SschLabel.Text = "SSCH:";
			this.m_SschLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ActiveChannelsLabel
			// 
			this.m_ActiveChannelsLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_ActiveChannelsLabel.Location = new System.Drawing.Point(8, 72);
			this.m_ActiveChannelsLabel.Name = "m_ActiveChannelsLabel";
			this.m_ActiveChannelsLabel.Size = new System.Drawing.Size(160, 24);
			this.m_ActiveChannelsLabel.TabIndex = 0;
			this.m_ActiveChannelsLabel.Text = "Active Channels:";
			this.m_ActiveChannelsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_PschValue
			// 
			this.m_PschValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_PschValue.Location = new System.Drawing.Point(176, 40);
			this.m_PschValue.Name = "m_PschValue";
			this.m_PschValue.Size = new System.Drawing.Size(160, 24);
			this.m_PschValue.TabIndex = 0;
			this.m_PschValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_SschValue
			// 
			this.m_SschValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SschValue.Location = new System.Drawing.Point(432, 40);
			this.m_SschValue.Name = "m_SschValue";
			this.m_SschValue.Size = new System.Drawing.Size(160, 24);
			this.m_SschValue.TabIndex = 0;
			this.m_SschValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ActiveChNumValue
			// 
			this.m_ActiveChNumValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_ActiveChNumValue.Location = new System.Drawing.Point(176, 72);
			this.m_ActiveChNumValue.Name = "m_ActiveChNumValue";
			this.m_ActiveChNumValue.Size = new System.Drawing.Size(88, 24);
			this.m_ActiveChNumValue.TabIndex = 0;
			this.m_ActiveChNumValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_dirtyMarker
			// 
			this.m_dirtyMarker.Font = new System.Drawing.Font("Arial", 30F);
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
			// m_RCde
			// 
			this.m_RCde.Caption = "RCDE(dB)";
			this.m_RCde.ColumnName = "RCDE(dB)";
			this.m_RCde.DataType = typeof(double);
			// 
			// m_RCdeColumn
			// 
			this.m_RCdeColumn.Format = "f2";
			this.m_RCdeColumn.FormatInfo = null;
			this.m_RCdeColumn.HeaderText = "RCDE(dB)";
			this.m_RCdeColumn.MappingName = "RCDE";
			this.m_RCdeColumn.Width = 200;
			// 
			// ActiveChannelResultControlDL
			// 
			this.Controls.Add(this.m_Panel);
			this.Name = "ActiveChannelResultControlDL";
			this.Size = new System.Drawing.Size(768, 496);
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

		/// <summary>
		/// Stores the measurement and its data dictionary.
		/// </summary>
		/// <param name="theMeas">meas object this control is attached to.</param>
		private void SetParentMeas(IEvmMeasurement theMeas)
		{
			// A null measurement leaves the earlier parent and dictionary in place.
			if (theMeas != null)
			{
				m_ParentMeas = theMeas;
				m_Data = ((IDataContainer)m_ParentMeas).DataDictionary;
			}
		}
		#endregion //private  methods

		#region public properties

		/// <summary>
		/// Returns the parent meas object
		/// </summary>
		public IEvmMeasurement ParentMeas
		{
			get
			{
				return m_ParentMeas;
			}
			set
			{
				SetParentMeas( value );
			}
		}

		/// <summary>
		/// Returns the active channel data grid
		/// </summary>
		public ActiveChannelDataGrid ActiveChDataGrid
		{
			get
			{
				return m_ActiveChannelDataGrid;
			}
		}
		/// <summary>
		/// Event-handler form of the update; sender and args are ignored.
		/// </summary>
		public void OnResultsUpdated(object sender, EventArgs e)
		{
			OnResultsUpdated();
		}
		public void OnResultsUpdated()
		{		
			// The format strings are set before each read of FormattedValue, so the header always
			// shows two decimals with a dBm suffix.
			m_totalPower.FormatString = "{0:F2}dBm";
			m_pschPower.FormatString = "{0:F2}dBm";
			m_sschPower.FormatString = "{0:F2}dBm";
			m_activeChNumber.FormatString = "{0:D}";
			// The displayed slot is the first slot plus the measurement offset, e.g. first slot 3
			// with offset 2 shows 5.
			int slotNumber = m_slotNumber.Value + m_measOffset.Value;
			DemodMeasUtil.WcdmaCommonUtil.CopyToArray((Kc.UI.ListValue)m_ovsfResultsListParam.Value, ref m_ovsfResults);
			DemodMeasUtil.WcdmaCommonUtil.CopyToArray((Kc.UI.ListValue)m_rcdeResultsListParam.Value, ref m_rcdeResults);
			UpdateResults(m_totalPower.FormattedValue, slotNumber.ToString(), m_pschPower.FormattedValue, m_sschPower.FormattedValue, m_activeChNumber.FormattedValue, m_ovsfResults, m_rcdeResults, m_dirtyMarkerFlag.Value);
		}
		private void UpdateResults(string totalPower, string slotNumber, string pschPower, string sschPower, string activeChNumber, double[] activeChInfo, double[] activeRCdeInfo, bool dirtyMarkerFlag)
		{
			m_TotalPowerValue.Text = totalPower;
			m_SlotNumValue.Text = slotNumber;
			m_PschValue.Text = pschPower;
			m_SschValue.Text = sschPower;
			m_ActiveChNumValue.Text = activeChNumber;
			m_dirtyMarker.Visible = dirtyMarkerFlag;
			UpdateActiveChannelTable(activeChInfo, activeRCdeInfo);
		}
		private void UpdateActiveChannelTable(double[] activeChInfo, double[] activeRCdeInfo)
		{
			// Each channel takes 5 doubles. CreateCodeInfo builds the code text from the block's
			// start index, the power is at offset 3 and the CDE at offset 4. For example, 15
			// values give 3 channels, and the third one starts at index 10 with its power at index
			// 13. Integer division drops any incomplete trailing block. RCDE is read at offset 3
			// of the same block index in the RCDE vector, so that vector needs at least as many
			// values.
			int numOfActiveChs = activeChInfo.Length/5;
			// Rows are cleared and recreated only when the count changes; with the same count the
			// existing rows keep their positions and only their cells change.
			if (numOfActiveChs != m_SavedNumOfActiveChs)
			{
				m_ActiveChannelDataTable.Clear();

				for (int i = 0; i<numOfActiveChs; i++)
				{
					DataRow dataRow = m_ActiveChannelDataTable.NewRow();

					dataRow[m_Code] = DemodMeasUtil.WcdmaCommonUtil.CreateCodeInfo(activeChInfo,(i*5));
					dataRow[m_ChannelPower] = activeChInfo[(i*5)+3];
					dataRow[m_Cde] = activeChInfo[(i*5)+4];
					dataRow[m_RCde] = activeRCdeInfo[(i * 5) + 3];
					m_ActiveChannelDataTable.Rows.Add(dataRow);
				}
				// Recorded after the rows are rebuilt, so the next update with the same count
				// takes the in-place path.
				m_SavedNumOfActiveChs = numOfActiveChs;
			}
			else
			{
				for (int i = 0; i<numOfActiveChs; i++)
				{
					m_ActiveChannelDataTable.Rows[i][m_Code] = DemodMeasUtil.WcdmaCommonUtil.CreateCodeInfo(activeChInfo,(i*5));
					m_ActiveChannelDataTable.Rows[i][m_ChannelPower] = activeChInfo[(i*5)+3];
					m_ActiveChannelDataTable.Rows[i][m_Cde] = activeChInfo[(i*5)+4];
					m_ActiveChannelDataTable.Rows[i][m_RCde] = activeRCdeInfo[(i * 5) + 3];
				}
			}
		}
		public void PrepareResources()
		{

		}
		public void ReleaseResources()
		{
			// Drops the OVSF buffer reference, so the next update passes null by ref to
			// CopyToArray.
			m_ovsfResults = null;
		}
		#endregion //public properties

	}
}
