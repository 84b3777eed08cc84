// Stand-in for the host's occupied bandwidth result text.
namespace Agilent.SA.Graph.OccupiedBW {
    [System.ComponentModel.DesignerCategory("")]
    public class ObwResultDisplay : MetricsDisplayBase {
    }
}
