/*
 * A DataGrid that owns its own DataTable named "PeakTable". The table has a read-only int PkNum
 * column, X_Value and Y_Value string columns, and a Trans_Value column when maxColumns exceeds 3.
 * It is filled with 10 rows numbered 1 to 10 and bound as the grid's DataSource. PeakTableResult
 * styles it and sizes its column buffers from this row count.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	public class PkTableDataGrid : System.Windows.Forms.DataGrid
	{
		
		/// <summary>
		/// The row count is fixed, and every column's text buffer is sized from it.
		/// </summary>
		private const int m_maxRows = 10;
		private System.Data.DataTable m_peakTable = null;
		private int m_maxColumns = 3;

		public PkTableDataGrid(int maxColumns) : base()
		{
			m_maxColumns = maxColumns;
			// The table name has to match the table style's MappingName "PeakTable" so the custom
			// column styles apply to it.
			m_peakTable = new DataTable("PeakTable");

			// Create the PkNum Column
			DataColumn dataColumn;          
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "PkNum";
			dataColumn.DataType = typeof(int);
			dataColumn.ReadOnly = true;
			m_peakTable.Columns.Add(dataColumn);

			// Create the X Column
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "X_Value";
			dataColumn.DataType = typeof(string);
			m_peakTable.Columns.Add(dataColumn);

			// Create the Y Column
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "Y_Value";
			dataColumn.DataType = typeof(string);
			m_peakTable.Columns.Add(dataColumn);

			// Create the Transmission Group Column
			if (m_maxColumns > 3)
			{
				// This column is added only here. Setting MaxColumns later does not add or remove
				// it.
				dataColumn = new DataColumn();
				dataColumn.ColumnName = "Trans_Value";
				dataColumn.DataType = typeof(string);
				m_peakTable.Columns.Add(dataColumn);
			}

			// Create 10 Rows
			DataRow dataRow;
			for (int index=0; index<m_maxRows; index++)
			{
				dataRow = m_peakTable.NewRow();        
				// Peak numbers start at 1 while row indices start at 0, so row 0 shows peak 1.
				dataRow["PkNum"] = index+1;
				dataRow["X_Value"] = System.DBNull.Value;
				dataRow["Y_Value"] = System.DBNull.Value;     
				m_peakTable.Rows.Add(dataRow);
			}
			DataSource = m_peakTable;

			this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
		}

		public DataTable PeakTable
		{
			get{return m_peakTable;}
		}

		public int MaxRows
		{
			get{return m_maxRows;}
		}
		
		public int MaxColumns
		{
			get{return m_maxColumns;}
			// Changes only the stored count and does not rebuild the table.
			set{m_maxColumns = value;}
		}
	}
}
