// Stand-in for the host graph's drawing settings: the order in which the traces are drawn (later over earlier).
namespace Agilent.SA.Graph {
    public class CDraw {
        public int[] Order { get; set; }
    }
}
