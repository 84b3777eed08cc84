// Stand-in for the host's PvTNumericResultDisplay: the region table of power vs time (each region's average, peak and limit margins), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultDisplay : MetricsDisplayBase {
    }
}
