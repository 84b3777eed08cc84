// Stand-in for the host draw engine's BorderType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BorderType {
        BorderNone, BorderType_NoBorder, Flat, Line, NONE, None, Normal, RECTANGLE, Shadow, VIRTUAL
    }
}
