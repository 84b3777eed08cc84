// Stand-in for the host's graph container interface: a results view that hands out its graphs (for marker handling).
using System.Collections;

namespace Agilent.SA.Measurements {
    public interface IGraphContainer {
        ArrayList Graphs { get; }
    }
}
