// Stand-in for the host draw engine's PeakType: how a graph shows peak voltages (in dBm, ...), a setting the graph keeps.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PeakType {
        None,
        VoltagePeakDBm_Peak,
    }
}
