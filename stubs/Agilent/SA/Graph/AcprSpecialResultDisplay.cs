// Stand-in for the host's ACP result table of the digital video modes: the ACP table, its offset rows
// given with absolute and relative power columns.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class AcprSpecialResultDisplay : AcprResultDisplay {
    }
}
