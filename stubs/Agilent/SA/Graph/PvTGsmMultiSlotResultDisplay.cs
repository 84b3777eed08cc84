// Stand-in for the host's PvTGsmMultiSlotResultDisplay: the per-slot powers of a multi-slot power vs time, drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTGsmMultiSlotResultDisplay : MetricsDisplayBase {
    }
}
