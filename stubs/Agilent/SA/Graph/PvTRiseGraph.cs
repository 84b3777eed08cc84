// Stand-in for the host's 1xEV-DO power vs time graph (PvTRiseGraph): the time-domain envelope graph with its traces (envelope, holds, mask, threshold) and markers.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRiseGraph : PvTGraphBase {
    }
}
