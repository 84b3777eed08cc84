// Stand-in for the host's basic graph marker: a marker that sits on a trace of its graph.
namespace Agilent.SA.Graph {
    public class BasicMarker : GraphMarker {
    }
}
