// Stand-in for the host draw engine's BaseType: what a graph's Y values are (a voltage, ...), a setting the graph keeps (the code names no member).
namespace Xsa.Presentation.DrawEngineBase {
    public enum BaseType {
    }
}
