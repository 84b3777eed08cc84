using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Marker table column that paints the bound cell of its row, centred, on the row background.
	/// The MODE and SCL columns use it directly; the other marker table columns paint their own text.
	/// </summary>
	public class MkrBaseColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		public MkrBaseColumn() : base()
		{
		}

		/// <summary>
		/// Draws text centred in the cell bounds with the given brush.
		/// </summary>
		protected void DrawCellText(System.Drawing.Graphics g, Rectangle bounds, string text, Brush foreBrush)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			Font font = (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null) ? DataGridTableStyle.DataGrid.Font : Control.DefaultFont;
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(text, font, foreBrush, bounds, format);
			}
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			object value = GetColumnValueAtRow(source, rowNum);
			DrawCellText(g, bounds, (value == null || value == System.DBNull.Value) ? NullText : value.ToString(), foreBrush);
		}
	}
}
