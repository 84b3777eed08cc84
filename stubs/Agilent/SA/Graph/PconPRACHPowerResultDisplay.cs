// Stand-in for the host's PconPRACHPowerResultDisplay: a power step result table (one row a slot), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconPRACHPowerResultDisplay : TextLinesDisplay {
    }
}
