// Stand-in for the host's burst lines of the GMSK phase and frequency error RF envelope: where the used burst starts and how wide it is.
namespace Agilent.SA.Graph {
    public class PferLineMarker {
        public double BurstStartXValue { get; set; }
        public double BurstWidth { get; set; }
    }
}
