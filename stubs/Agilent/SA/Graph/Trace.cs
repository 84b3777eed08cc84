// Stand-in for the host graph's trace: its label settings (the name shown beside the trace and whether it shows).
namespace Agilent.SA.Graph {
    public class Trace {
        public class TraceLabelSettings {
            public string Name { get; set; }
            public bool Visible { get; set; }
        }
    }
}
