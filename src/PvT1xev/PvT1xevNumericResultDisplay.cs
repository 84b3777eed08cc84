using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// The numeric results of the power vs time measurement: one row a result, its name and value, white on black.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PvT1xevNumericResultDisplay : MetricsDisplayBase
    {
        private readonly List<KeyValuePair<string, string>> m_rows = new List<KeyValuePair<string, string>>();

        /// <summary>White rows on black, as the other result windows.</summary>
        public PvT1xevNumericResultDisplay()
        {
            BackColor = Color.Black;
        }

        /// <summary>The rows shown, in order.</summary>
        public IList<KeyValuePair<string, string>> Rows
        {
            get { return m_rows.AsReadOnly(); }
        }

        public void SetRows(IEnumerable<KeyValuePair<string, string>> rows)
        {
            m_rows.Clear();
            m_rows.AddRange(rows);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!AnnotationOn)
            {
                return;
            }
            float y = 4;
            foreach (KeyValuePair<string, string> row in m_rows)
            {
                e.Graphics.DrawString(row.Key, Font, WhiteBrush, 8, y);
                e.Graphics.DrawString(row.Value, Font, WhiteBrush, Width / 2, y);
                y += Font.Height + 2;
            }
        }
    }
}
