// Stand-in for the host graph's trace label: the name shown beside a trace.
namespace Agilent.SA.Graph {
    public class TraceLabel : Trace.TraceLabelSettings {
    }
}
