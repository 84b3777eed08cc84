/*
 * Paints a table of text on a black, double-buffered control. Each row is an array of cells. A
 * cell is a string, an IParameter shown through its FormattedValue, or null, which leaves a blank.
 * The X array gives one pixel anchor per column. The Table and X setters queue the new array and a
 * repaint through SafeBeginInvoke, and OnPaint draws only after both arrays have been set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    public class TableDisplay : UserControl
    {
        private Font m_font;
        /// <summary>
        /// Rows of cells, indexed [row][column]; rows may have different lengths.
        /// </summary>
        private object[][] m_table;
        /// <summary>
        /// Pixel anchors per column: column 0 starts at its anchor and every later column ends at
        /// its anchor. The array needs an entry for each column of the widest row.
        /// </summary>
        private int[] m_x;

        public TableDisplay()
        {
            InitializeComponent();
            m_font = new Font("Arial", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        delegate void TableDelegate(object[][] table);
        public object[][] Table
        {
            set
            {
                // The assignment and Invalidate are queued through SafeBeginInvoke rather than run
                // inline, so this setter can be called from a thread that is not the UI thread.
                this.SafeBeginInvoke(delegate { ThreadSafeSetTable(value); });
            }
            get
            {
                return m_table;
            }
        }
        void ThreadSafeSetTable(object[][] table)
        {
            m_table = table;
            Invalidate();
        }

        delegate void XDelegate(int[] x);
        public int[] X
        {
            set
            {
                this.SafeBeginInvoke(delegate { ThreadSafeSetX(value); });
            }
            get
            {
                return m_x;
            }
        }
        void ThreadSafeSetX(int[] x)
        {
            m_x = x;
            Invalidate();
        }

        /// <summary>
        /// Sets the arrays directly instead of going through the property setters, so the table is
        /// ready before the control's handle exists.
        /// </summary>
        public TableDisplay(object[][] table, int[] x)
        {
            InitializeComponent();
            m_table = table;
            m_x = x;
            m_font = new Font("Arial", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

        }

        public Font TableFont
        {
            set { m_font = value; }
            get { return m_font; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes whichever font is held now, including one assigned through TableFont,
                // so a font passed in must not be used after this control is disposed.
                m_font.Dispose();
            }
            base.Dispose(disposing);
        }

        #region onpaint

        private void InitializeComponent()
        {
            this.BackColor = Color.Black;
            this.Name = "TableDisplay";
            this.Size = new System.Drawing.Size(904, 184);
            this.ResumeLayout(false);

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SolidBrush brush = new SolidBrush(this.ForeColor);
            base.OnPaint(e);

            // Draws nothing until the handle is created and both the table and the anchors are
            // non-null.
            if (this.Created && m_table != null && m_x != null)
            {
                System.Drawing.Graphics g = e.Graphics;
                for (int i = 0; i < m_table.Length; i++)
                {
                    for (int j = 0; j < m_table[i].Length; j++)
                    {
                        object obj = m_table[i][j];
                        if (obj == null)
                        {
                            continue;
                        }

                        // Any cell that is neither null nor a string is cast to IParameter.
                        String str = (obj is String) ? (String)obj : ((IParameter)obj).FormattedValue;
                        int x = m_x[j];
                        // Later columns are right-aligned: with an anchor of 300 and text 80
                        // pixels wide, the text starts at 220 and ends at 300.
                        if (j > 0)
                        {
                            x -= (int)g.MeasureString(str, m_font).Width;
                        }
                        // Rows are 26 pixels apart starting at the top, so row 2 is drawn at y =
                        // 52.
                        g.DrawString(str, m_font, brush, x, 26 * i);
                    }
                }
            }
        }

        #endregion onpaint

    }
}
