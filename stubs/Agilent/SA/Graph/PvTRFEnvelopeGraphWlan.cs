// Stand-in for the host's WLAN power vs time RF envelope graph: draws as the power vs time envelope graph does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraphWlan : PvTRFEnvelopeGraph {
    }
}
