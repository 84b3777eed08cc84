/*
 * A DataGrid that owns its data: a table of ten pre-made rows numbered 1 to 10, with empty value
 * cells, bound as the grid's DataSource. Callers fill the cells through PeakTable, and this class
 * never adds or removes rows.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Grid bound to the fixed 10-row peak table: PkNum, X_Value, Y_Value and Delta_Value.
	/// </summary>
	public class PkTableDataGrid : System.Windows.Forms.DataGrid
	{
		private const int m_maxRows = 10;
		private System.Data.DataTable m_peakTable;

		public PkTableDataGrid() : base()
		{
			m_peakTable = new DataTable("PeakTable");

			DataColumn dataColumn = new DataColumn("PkNum", typeof(int));
			dataColumn.ReadOnly = true;
			m_peakTable.Columns.Add(dataColumn);
			m_peakTable.Columns.Add(new DataColumn("X_Value", typeof(string)));
			m_peakTable.Columns.Add(new DataColumn("Y_Value", typeof(string)));
			m_peakTable.Columns.Add(new DataColumn("Delta_Value", typeof(string)));

			for (int index = 0; index < m_maxRows; index++)
			{
				DataRow dataRow = m_peakTable.NewRow();
				// Peak numbers run from 1 to 10, and PkNum is read-only.
				dataRow["PkNum"] = index + 1;
				// DBNull marks a cell that has no value yet.
				dataRow["X_Value"] = System.DBNull.Value;
				dataRow["Y_Value"] = System.DBNull.Value;
				dataRow["Delta_Value"] = System.DBNull.Value;
				m_peakTable.Rows.Add(dataRow);
			}
			DataSource = m_peakTable;

			// User paint, all painting in WM_PAINT and double buffering together make the grid
			// draw off-screen, so refills don't flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		public DataTable PeakTable
		{
			get { return m_peakTable; }
		}

		public int MaxRows
		{
			get { return m_maxRows; }
		}
	}
}
