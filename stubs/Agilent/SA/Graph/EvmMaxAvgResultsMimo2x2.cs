// Stand-in for the host's two-stream MIMO summary grid: maximum and average cells of eight metrics for two streams.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class EvmMaxAvgResultsMimo2x2 : EvmMaxAvgResultsMimo {
        private static readonly string[] RowNames = { "RMS EVM", "Peak EVM", "Pilot EVM", "Data EVM", "CPE", "CPE (deg)", "Avg Power", "Peak Power" };

        public EvmMaxAvgResultsMimo2x2()
            : base(RowNames, 2) {
        }
    }
}
