using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// X, Y, FUNCTION WIDTH and FUNCTION VALUE columns: paints the text set through SetText instead
	/// of the bound cell, with a delta prefix on rows whose ShowPrefix flag is set.
	/// </summary>
	public class MrkTableNumericColumn : MkrBaseColumn
	{
		private const string DeltaPrefix = "\u0394";
		private StringBuilder[] m_builder = new StringBuilder[0];
		private bool[] m_showPrefix = new bool[0];

		public MrkTableNumericColumn() : base()
		{
		}

		public void Init(int numRows)
		{
			m_builder = new StringBuilder[numRows];
			m_showPrefix = new bool[numRows];
			for (int i = 0; i < numRows; i++)
			{
				m_builder[i] = new StringBuilder("");
			}
		}

		/// <summary>
		/// One flag a row; true shows the delta prefix before the row's text.
		/// </summary>
		public bool[] ShowPrefix
		{
			get { return m_showPrefix; }
		}

		/// <summary>
		/// Sets the text for the given row. The index must be below the row count given to Init.
		/// </summary>
		public void SetText(string newText, int index)
		{
			m_builder[index].Remove(0, m_builder[index].Length);
			m_builder[index].Append(newText);
		}

		public string GetText(int index)
		{
			return m_builder[index].ToString();
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			if (rowNum < m_builder.Length && m_builder[rowNum].Length > 0)
			{
				string text = m_builder[rowNum].ToString();
				DrawCellText(g, bounds, m_showPrefix[rowNum] ? DeltaPrefix + text : text, foreBrush);
			}
		}
	}
}
