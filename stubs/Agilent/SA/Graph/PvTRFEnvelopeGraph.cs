// Stand-in for the host's 1xEV-DO power vs time graph (PvTRFEnvelopeGraph): the time-domain envelope graph with its traces (envelope, holds, mask, threshold) and markers.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraph : PvTGraphBase {
    }
}
