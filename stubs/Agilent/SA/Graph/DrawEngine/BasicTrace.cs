// Stand-in for the host draw engine's basic trace: the Xsa draw engine's trace (values, colour, state, the I/Q
// pairs of a complex trace), under this draw engine's name.

namespace Agilent.SA.Graph.DrawEngine {
    public class BasicTrace : Xsa.Presentation.DrawEngineBase.BasicTrace {
    }
}
