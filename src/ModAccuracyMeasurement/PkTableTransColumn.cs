/*
 * Transmission group column that paints right-aligned text from its own row buffers, not from the
 * bound Trans_Value cell. It is added to the grid only when more than three columns are requested,
 * and Init must be called before painting. SetText replaces a row's text for the next paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Agilent.SA.Measurements.Common;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	public class PkTableTransColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		/// <summary>
		/// Holds one buffer per row index, created by Init.
		/// </summary>
		private System.Text.StringBuilder[] m_builder;
		public PkTableTransColumn() : base()
		{
			Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			Format = "A";
			FormatInfo = null;
			HeaderText = " ";
			MappingName = "Trans_Value";
			NullText = " ";
		}
		/// <summary>
		/// Called by PeakTableResult only when the fourth column exists, with the grid's 10 rows.
		/// </summary>
		public void Init(int numRows)
		{
			m_builder = new StringBuilder[numRows];
			for (int i=0; i<numRows; i++)
			{
				m_builder[i] = new StringBuilder("");
			}
		}

        /// <summary>
        /// Sets the text for the given row
        /// </summary>
        /// <param name="newText">(String) Text to paint on the given row</param>
        /// <param name="index">(Integer) Row index</param>
        public void SetText(String newText, int index)
        {
            // Clears the builder and appends the new text, so the row shows only the latest value.
            m_builder[index].Remove(0, m_builder[index].Length);
            m_builder[index].Append(newText);
        }

		protected override void Paint(
			System.Drawing.Graphics g, 
			System.Drawing.Rectangle bounds,
			System.Windows.Forms.CurrencyManager source, 
			int rowNum,
			System.Drawing.Brush backBrush, 
			System.Drawing.Brush foreBrush,
			bool alignToRight)
		{
			g.FillRectangle(backBrush,  bounds);
			// Rows with no text get only their background filled.
			if(m_builder[rowNum].Length >0)
			{
                Font amplFont = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
				SizeF sizeF = g.MeasureString(m_builder[rowNum].ToString(), amplFont);
				// Aligns the text to the right edge less 4 pixels. For example, X 246, width 108
				// and text 40 wide gives x = 246 + 108 − 40 − 4 = 310.
				float x = bounds.X + bounds.Width - sizeF.Width - 4.0f;
                g.DrawString(m_builder[rowNum].ToString(), amplFont, foreBrush, x, bounds.Y);
			}
		}
	}
}
