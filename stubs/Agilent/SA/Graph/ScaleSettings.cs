// Stand-in for the host graph's scale settings: what the y axis coordinates are (either draw engine's enum, as given).
namespace Agilent.SA.Graph {
    public class ScaleSettings {
        public object YCoordinate { get; set; }
    }
}
