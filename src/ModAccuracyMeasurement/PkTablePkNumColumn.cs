using System.Windows.Forms;
using System.Drawing;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	/// <summary>
	/// Peak number column. It paints with its own colours, which TableColorHandler sets per theme,
	/// instead of the grid's row colours.
	/// </summary>
	public class PkTablePkNumColumn : System.Windows.Forms.DataGridTextBoxColumn, IFirstColumn
	{
        private System.Drawing.Color m_backColor = System.Drawing.Color.FromArgb(221, 221, 221);
        private System.Drawing.Color m_foreColor = System.Drawing.Color.Black;
		public PkTablePkNumColumn() : base()
		{
			Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			Format = ""; 
			FormatInfo = null;
			MappingName = "PkNum";
			ReadOnly = true;
			Width = 30;
		}
		public System.Drawing.Color BackColor
		{
			get 
			{
				return m_backColor;
			}
			set
			{
				m_backColor = value;
			}
		}
		public System.Drawing.Color ForeColor
		{
			get 
			{
				return m_foreColor;
			}
			set
			{
				m_foreColor = value;
			}
		}
		/// <summary>
		/// Paint all columns so that the color of the specified color on all rows.
		/// </summary>
		protected override void Paint(
			System.Drawing.Graphics g, 
			System.Drawing.Rectangle bounds,
			System.Windows.Forms.CurrencyManager source, 
			int rowNum,
			System.Drawing.Brush backBrush, 
			System.Drawing.Brush foreBrush,
			bool alignToRight)
		{	
			// Override the backgroundcolor with the themed GridControlArea background color.
		    System.Drawing.Color tempBackColor = m_backColor;
			
			// Override the forecolor with the themed GridControlarea's forecolor.
			System.Drawing.Color tempForeColor = m_foreColor;

			// Overwrite the passed in values for background color and fore color
            backBrush = new System.Drawing.SolidBrush(tempBackColor);
			// These brushes replace the ones passed in, so disposing them at the end only releases
			// brushes made here, not the grid's.
			foreBrush = new System.Drawing.SolidBrush(tempForeColor);

            // Filled before base.Paint so the whole cell shows the themed background, not just the
            // area behind the text.
            g.FillRectangle(backBrush, bounds.X, bounds.Y, bounds.Width, bounds.Height);

			base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);

			backBrush.Dispose();
		    foreBrush.Dispose();

		}
	}
}
