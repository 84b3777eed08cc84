// Stand-in for the host's WLAN power vs time rising edge graph: draws as the power vs time rise graph does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRiseGraphWlan : PvTRiseGraph {
    }
}
