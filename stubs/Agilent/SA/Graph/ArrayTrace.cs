// Stand-in for the host's graph trace over an array of values: the draw engine's trace.
namespace Agilent.SA.Graph {
    public class ArrayTrace : Agilent.SA.Graph.DrawEngine.BasicTrace {
    }
}
