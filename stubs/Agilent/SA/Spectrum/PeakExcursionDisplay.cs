// Stand-in for the host's peak excursion band of a spectrum graph: the band above the peak threshold (kept).
using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum {
    public class PeakExcursionDisplay {
        public TextDisplay Label { get; } = new TextDisplay("Excursion", "");
        public bool Visible { get; set; }
        public double TopY { get; set; }
        public double BottomwY { get; set; }
    }
}
