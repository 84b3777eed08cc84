/*
 * Draws the peak number column in its own theme colours instead of the row brushes the grid
 * passes, while the base column draws the bound value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Peak number column. It paints with its own colours, which TableColorHandler sets per theme,
	/// instead of the grid's row colours.
	/// </summary>
	public class PkTablePkNumColumn : System.Windows.Forms.DataGridTextBoxColumn, IFirstColumn
	{
		private Color m_backColor = Color.FromArgb(221, 221, 221);
		private Color m_foreColor = Color.Black;

		public PkTablePkNumColumn() : base()
		{
			Alignment = HorizontalAlignment.Center;
			Format = "";
			FormatInfo = null;
			// Binds the column to the PkNum field as a centred, read-only column 30 pixels wide.
			MappingName = "PkNum";
			ReadOnly = true;
			Width = 30;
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

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			// The brushes are rebuilt from the current colours on each paint, so a theme change
			// shows at the next redraw.
			using (Brush back = new SolidBrush(m_backColor))
			using (Brush fore = new SolidBrush(m_foreColor))
			{
				g.FillRectangle(back, bounds);
				base.Paint(g, bounds, source, rowNum, back, fore, alignToRight);
			}
		}
	}
}
