// Stand-in for the host's WLAN power vs time falling edge graph: draws as the power vs time fall graph does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTFallGraphWlan : PvTFallGraph {
    }
}
