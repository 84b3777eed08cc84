// Stand-in for the host's MIMO summary grid with a maximum and an average cell for each metric and stream or channel.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmMaxAvgResultsMimo : CellGridDisplay {
        private static readonly string[] RowNames = { "RMS EVM", "Peak EVM", "Pilot EVM", "Data EVM", "Freq Error", "Symbol Clock", "IQ Offset", "Quad Error", "Gain Imb", "Timing Skew", "CPE", "", "Avg Power", "Peak Power", "Cross Power" };

        public EvmMaxAvgResultsMimo(int count, bool channelResults, bool is2x2Two80, bool isWin2, bool isSiso80, bool is4x4Two80)
            : base(RowNames, 8) {
        }

        protected EvmMaxAvgResultsMimo(string[] rowNames, int count)
            : base(rowNames, 2 * count) {
        }

        /// <summary>The maximum (max true) or average cell of a metric row and a stream or channel.</summary>
        public System.Windows.Forms.Label this[int row, int col, bool max] { get { return Cell(row, 2 * col + (max ? 0 : 1)); } }

        /// <summary>Shows the first count streams or channels.</summary>
        public void DrawResults(int count, bool channelResults, bool is2x2Two80, bool isSiso80, bool isWin2, bool is4x4Two80) {
            for (int col = 0; col < Columns; col++)
                for (int row = 0; row < Rows; row++)
                    Cell(row, col).Visible = col / 2 < count;
            DrawResults();
        }
    }
}
