// Stand-in for the host's GMSK phase and frequency error result metrics of the polar view.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PferResultMetricsPolar : PferResultMetrics {
    }
}
