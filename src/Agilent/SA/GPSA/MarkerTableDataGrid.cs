using System;
using System.Data;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Grid bound to the fixed marker table: one row a marker (12), with the columns MKR, MODE, TRC,
	/// SCL, X, Y, FUNCTION, FUNCTION WIDTH and FUNCTION VALUE that MarkerTableControl fills by index.
	/// </summary>
	public class MarkerTableDataGrid : System.Windows.Forms.DataGrid
	{
		private const int m_maxRows = 12;
		private static readonly string[] m_textColumns = { "MODE", "TRC", "SCL", "X", "Y", "FUNCTION", "FUNCTION WIDTH", "FUNCTION VALUE" };
		private System.Data.DataTable m_markerTable;

		public MarkerTableDataGrid() : base()
		{
			m_markerTable = new DataTable("MarkerTable");

			DataColumn dataColumn = new DataColumn("MKR", typeof(int));
			m_markerTable.Columns.Add(dataColumn);
			// Cells are set to strings, numbers or DBNull by the control, so they hold objects.
			foreach (string name in m_textColumns)
			{
				m_markerTable.Columns.Add(new DataColumn(name, typeof(object)));
			}

			for (int index = 0; index < m_maxRows; index++)
			{
				DataRow dataRow = m_markerTable.NewRow();
				// Marker numbers run from 1 to 12.
				dataRow["MKR"] = index + 1;
				m_markerTable.Rows.Add(dataRow);
			}
			DataSource = m_markerTable;

			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		public DataTable MarkerTable
		{
			get { return m_markerTable; }
		}

		public int MaxRows
		{
			get { return m_maxRows; }
		}
	}
}
