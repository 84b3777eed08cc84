using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// The power, timing and phase table of the cdma2000 rho measurement: one row a code channel
    /// (code level, code number, power, timing, phase, CDE). The largest value of each column is
    /// drawn in yellow, a timing or phase past its limit in red.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma2kTimingPhaseMetricGraph : MetricsDisplayBase
    {
        /// <summary>
        /// One code channel's row, as text.
        /// </summary>
        public class ResultRecord
        {
            public string CodeLevel;
            public string CodeNumber;
            public string Power;
            public string Timing;
            public string Phase;
            public string CDE;
        }

        /// <summary>
        /// The table's rows, scrolled by the paging keys.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class Table : ListView
        {
            public Table()
            {
                View = System.Windows.Forms.View.Details;
                FullRowSelect = true;
                HeaderStyle = ColumnHeaderStyle.Nonclickable;
                BackColor = Color.Black;
                ForeColor = Color.White;
                foreach (string title in new[] { "Code Level", "Code", "Power (dB)", "Timing (ns)", "Phase (mrad)", "CDE (dB)" })
                    Columns.Add(title, 110);
            }

            /// <summary>
            /// Moves the first shown row: a small step is one row, a large step one page.
            /// </summary>
            public void Scroll(ScrollType type)
            {
                if (Items.Count == 0)
                    return;
                int top = TopItem != null ? TopItem.Index : 0;
                int page = Math.Max(1, ClientSize.Height / Math.Max(1, Font.Height + 4) - 1);
                switch (type)
                {
                    case ScrollType.InitialPage: top = 0; break;
                    case ScrollType.EndPage: top = Items.Count - 1; break;
                    case ScrollType.LargeDown: top += page; break;
                    case ScrollType.LargeUp: top -= page; break;
                    case ScrollType.SmallUp: top -= 1; break;
                    default: top += 1; break;
                }
                top = Math.Max(0, Math.Min(Items.Count - 1, top));
                FirstRow = top;
                if (IsHandleCreated)
                    TopItem = Items[top];
            }

            /// <summary>The row the last scroll brought to the top.</summary>
            public int FirstRow { get; private set; }
        }

        private readonly Table m_table = new Table();

        public RhoCdma2kTimingPhaseMetricGraph()
        {
            m_table.Location = new Point(0, 25);
            m_table.Size = new Size(700, 150);
            Controls.Add(m_table);
        }

        public Table ResultTable
        {
            get { return m_table; }
        }

        /// <summary>
        /// Shows the rows; maxList holds each column's largest cell (column, row), the fail lists
        /// a 1 for each row whose timing or phase fails its limit.
        /// </summary>
        public void SetResults(ResultRecord[] records, RhoCdma2kTimingPhaseResultControl.ResultIndex[] maxList, int[] timingFail, int[] phaseFail)
        {
            m_table.BeginUpdate();
            m_table.Items.Clear();
            for (int i = 0; i < records.Length; i++)
            {
                ResultRecord r = records[i] ?? new ResultRecord();
                ListViewItem item = new ListViewItem(new[] { r.CodeLevel, r.CodeNumber, r.Power, r.Timing, r.Phase, r.CDE });
                item.UseItemStyleForSubItems = false;
                foreach (RhoCdma2kTimingPhaseResultControl.ResultIndex max in maxList)
                {
                    int column = max.XIndex == 6 ? 5 : max.XIndex == 4 ? 4 : max.XIndex + 1;
                    if (max.YIndex == i && column < item.SubItems.Count)
                        item.SubItems[column].ForeColor = Color.Yellow;
                }
                if (i < timingFail.Length && timingFail[i] != 0)
                    item.SubItems[3].ForeColor = Color.Red;
                if (i < phaseFail.Length && phaseFail[i] != 0)
                    item.SubItems[4].ForeColor = Color.Red;
                m_table.Items.Add(item);
            }
            m_table.EndUpdate();
        }
    }
}
