// Stand-in for the host's MIMO EVM numeric result grid: a cell for each metric row and stream or channel column.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmNumericResultsMimo : CellGridDisplay {
        private static readonly string[] RowNames = { "RMS EVM", "Peak EVM", "Pilot EVM", "Data EVM", "Freq Error", "Avg Power", "Peak Power", "", "" };

        public EvmNumericResultsMimo(int count, bool channelResults, bool is2x2Two80, bool isSiso80, bool isWin2, bool is4x4Two80)
            : base(RowNames, 4) {
        }

        public System.Windows.Forms.Label this[int row, int col] { get { return Cell(row, col); } }

        /// <summary>Shows the first count columns, headed Channel or Stream.</summary>
        public void DrawResults(int count, bool channelResults, bool is2x2Two80, bool isSiso80, bool is4x4Two80, bool limitTested) {
            for (int col = 0; col < Columns; col++)
                for (int row = 0; row < Rows; row++)
                    Cell(row, col).Visible = col < count;
            ChanColLabel[Rows - 1].Text = (channelResults ? "Channel" : "Stream") + " 1-" + System.Math.Min(count, Columns);
            DrawResults();
        }
    }
}
