// Stand-in for the host's MIMO summary grid with a maximum and an average cell for each metric and stream or channel.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmMaxAvgResultsMimo : CellGridDisplay {
        // The rows as the presentation fills them: a channel's metrics, or (the first six) a stream's.
        private static readonly string[] RowNames = { "RMS EVM", "Peak EVM", "Pilot EVM", "Data EVM", "Freq Error", "Freq Error (ppm)", "Symbol Clock", "Gain Imb", "IQ Offset", "Quad Error", "Timing Skew", "Cross Power", "Sync Corr", "Avg Power", "Peak Power" };
        private static readonly string[] StreamRowNames = { "RMS EVM", "Peak EVM", "Pilot EVM", "Data EVM", "CPE (%)", "CPE (deg)" };

        public EvmMaxAvgResultsMimo(int count, bool channelResults, bool is2x2Two80, bool isWin2, bool isSiso80, bool is4x4Two80)
            : base(RowNames, 8, true) {
        }

        protected EvmMaxAvgResultsMimo(string[] rowNames, int count)
            : base(rowNames, 2 * count) {
        }

        /// <summary>The maximum (max true) or average cell of a metric row and a stream or channel.</summary>
        public System.Windows.Forms.Label this[int row, int col, bool max] { get { return Cell(row, 2 * col + (max ? 0 : 1)); } }

        /// <summary>Shows the first count streams or channels.</summary>
        public void DrawResults(int count, bool channelResults, bool is2x2Two80, bool isSiso80, bool isWin2, bool is4x4Two80) {
            for (int row = 0; row < Rows && ColumnHeadings.Length > 0; row++)
                ChanColLabel[row].Text = channelResults ? RowNames[row] : row < StreamRowNames.Length ? StreamRowNames[row] : "";
            for (int col = 0; col < ColumnHeadings.Length; col++)
                ColumnHeadings[col].Text = col / 2 >= count ? "" : (channelResults ? "Chan " : "Strm ") + (col / 2 + (isWin2 ? 5 : 1)) + (col % 2 == 0 ? " Max" : " Avg");
            for (int col = 0; col < Columns; col++)
                for (int row = 0; row < Rows; row++)
                    Cell(row, col).Visible = col / 2 < count;
            DrawResults();
        }
    }
}
