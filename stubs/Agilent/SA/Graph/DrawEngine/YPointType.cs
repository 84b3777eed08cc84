// Stand-in for the host draw engine's YPointType enum: named by the code, no member used.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YPointType {
    }
}
