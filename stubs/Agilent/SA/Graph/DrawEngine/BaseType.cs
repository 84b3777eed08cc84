// Stand-in for the host draw engine's BaseType: what a graph's Y values are (a voltage, ...), a setting the graph keeps.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BaseType {
        None,
        Voltage_Peak,
    }
}
