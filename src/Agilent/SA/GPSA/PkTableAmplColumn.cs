using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Peak table amplitude and delta limit column: paints the text set through SetText instead of the bound cell,
	/// right-aligned with a 4 pixel margin.
	/// </summary>
	public class PkTableAmplColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		private StringBuilder[] m_builder = new StringBuilder[0];

		public PkTableAmplColumn() : base()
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
		public void SetText(String newText, int index)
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
				Font font = (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null) ? DataGridTableStyle.DataGrid.Font : Control.DefaultFont;
				string text = m_builder[rowNum].ToString();
				SizeF sizeF = g.MeasureString(text, font);
				float x = bounds.X + bounds.Width - sizeF.Width - 4.0f;
				g.DrawString(text, font, foreBrush, x, bounds.Y);
			}
		}
	}
}
