// Stand-in for the host graph's marker readout, as every graph has one (the lines that show the selected marker's values).
namespace Agilent.SA.Graph {
    public partial class DisplayBase {
        public MarkerReadOut MarkerReadOut { get; set; } = new MarkerReadOut();
    }
}
