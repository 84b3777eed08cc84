// Stand-in for the host draw engine's PeakType: how a graph shows peak voltages (in dBm, ...), a setting the graph keeps (the code names no member).
namespace Xsa.Presentation.DrawEngineBase {
    public enum PeakType {
    }
}
