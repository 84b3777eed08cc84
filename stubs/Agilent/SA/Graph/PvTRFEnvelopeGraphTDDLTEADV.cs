// Stand-in for the host's LTE-Advanced power vs time graph: the TD-LTE envelope graph.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraphTDDLTEADV : PvTRFEnvelopeGraphTDDLTE {
    }
}
