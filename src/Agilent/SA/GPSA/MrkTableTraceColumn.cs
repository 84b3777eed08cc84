/*
 * Paints each marker table row's trace number in that row's colour; Init sizes the arrays, and
 * callers write straight into the arrays the properties return.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// TRC column: each row's trace number drawn in that trace's colour; a trace number of 0 leaves
	/// the cell blank.
	/// </summary>
	public class MrkTableTraceColumn : MkrBaseColumn
	{
		private Color[] m_textColors = new Color[0];
		private int[] m_traceNum = new int[0];

		public MrkTableTraceColumn() : base()
		{
		}

		public void Init(int numRows)
		{
			m_textColors = new Color[numRows];
			m_traceNum = new int[numRows];
			for (int i = 0; i < numRows; i++)
			{
				// Rows start white, and their trace number stays 0, so each row is blank until a
				// caller sets its trace.
				m_textColors[i] = Color.White;
			}
		}

		public Color[] TextColors
		{
			get { return m_textColors; }
		}

		public int[] TraceNum
		{
			get { return m_traceNum; }
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			// Rows past the Init count (every row before Init) and trace numbers of 0 or below get
			// only the background.
			if (rowNum < m_traceNum.Length && m_traceNum[rowNum] > 0)
			{
				using (Brush textBrush = new SolidBrush(m_textColors[rowNum]))
				{
					DrawCellText(g, bounds, m_traceNum[rowNum].ToString(), textBrush);
				}
			}
		}
	}
}
