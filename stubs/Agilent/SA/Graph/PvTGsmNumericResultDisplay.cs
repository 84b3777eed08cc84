// Stand-in for the host's PvTGsmNumericResultDisplay: the GSM power vs time metrics, drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTGsmNumericResultDisplay : MetricsDisplayBase {
    }
}
