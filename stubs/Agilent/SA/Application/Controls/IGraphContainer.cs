// Stand-in for the host's IGraphContainer: a results view that hands out its graphs (for marker handling).
using System.Collections;

namespace Agilent.SA.Application.Controls {
    public interface IGraphContainer {
        ArrayList Graphs { get; }
    }
}
