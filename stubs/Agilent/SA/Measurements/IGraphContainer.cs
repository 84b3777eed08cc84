// Stand-in for the host's graph container interface: a results view that hands its graphs to the marker code.
using System.Collections;

namespace Agilent.SA.Measurements {
    public interface IGraphContainer {
        ArrayList Graphs { get; }
    }
}
