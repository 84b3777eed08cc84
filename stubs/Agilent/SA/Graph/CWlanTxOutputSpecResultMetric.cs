// Stand-in for the host's combined WLAN transmit output spectrum table: one grid row an offset, as given.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CWlanTxOutputSpecResultMetric : FieldMetricsDisplay {
        public DataGridView OffsetGrid = GridOf("Burst", "Ref Total Power", "Ref Peak PSD", "Start Freq", "Stop Freq", "Limit Start", "Limit Stop", "Abs Power", "Margin", "Peak Freq", "Rel Power", "Rel Margin", "Result");

        /// <summary>Shows the rows that are set (a row with no burst number is not shown).</summary>
        public void AddOffsetPower(CWLanSemOffsetTableMember[] rows) {
            OffsetGrid.Rows.Clear();
            foreach (CWLanSemOffsetTableMember r in rows)
                if (r.RefBurstNo != null)
                    OffsetGrid.Rows.Add(r.RefBurstNo, r.RefTotalPower, r.RefPeakPSD, r.StartFreq, r.StopFreq, r.LimitStart, r.LimitStop, r.Column4, r.Column4_Margin, r.Column5, r.Column6, r.Column6_Margin, r.Column7);
        }
    }
}
