using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// MKR column: the marker number on the themed first-column colours, with the selected marker's
	/// row drawn in the select colours.
	/// </summary>
	public class MrkTableNumColumn : MkrBaseColumn, IFirstColumn
	{
		private Color m_backColor = Color.FromArgb(221, 221, 221);
		private Color m_foreColor = Color.Black;
		private Color m_selectColor = Color.FromArgb(221, 221, 221);
		private Color m_selectForeColor = Color.Black;
		private int m_selectNum;

		public MrkTableNumColumn() : base()
		{
		}

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}

		public Color ForeColor
		{
			get { return m_foreColor; }
			set { m_foreColor = value; }
		}

		/// <summary>
		/// The selected marker number, one-based like the MKR cells.
		/// </summary>
		public int SelectNum
		{
			get { return m_selectNum; }
			set { m_selectNum = value; }
		}

		public Color SelectColor
		{
			get { return m_selectColor; }
			set { m_selectColor = value; }
		}

		public Color SelectForeColor
		{
			get { return m_selectForeColor; }
			set { m_selectForeColor = value; }
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			bool selected = (rowNum + 1 == m_selectNum);
			using (Brush back = new SolidBrush(selected ? m_selectColor : m_backColor))
			using (Brush fore = new SolidBrush(selected ? m_selectForeColor : m_foreColor))
			{
				g.FillRectangle(back, bounds);
				object value = GetColumnValueAtRow(source, rowNum);
				DrawCellText(g, bounds, (value == null || value == System.DBNull.Value) ? NullText : value.ToString(), fore);
			}
		}
	}
}
