using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// FUNCTION column: paints the band function name set through SetText instead of the bound cell.
	/// </summary>
	public class MrkTableFuncColumn : MkrBaseColumn
	{
		private StringBuilder[] m_builder = new StringBuilder[0];

		public MrkTableFuncColumn() : base()
		{
		}

		public void Init(int numRows)
		{
			m_builder = new StringBuilder[numRows];
			for (int i = 0; i < numRows; i++)
			{
				m_builder[i] = new StringBuilder("");
			}
		}

		/// <summary>
		/// Sets the text for the given row. The index must be below the row count given to Init.
		/// </summary>
		public void SetText(string newText, int index)
		{
			m_builder[index].Remove(0, m_builder[index].Length);
			m_builder[index].Append(newText);
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			if (rowNum < m_builder.Length && m_builder[rowNum].Length > 0)
			{
				DrawCellText(g, bounds, m_builder[rowNum].ToString(), foreBrush);
			}
		}
	}
}
