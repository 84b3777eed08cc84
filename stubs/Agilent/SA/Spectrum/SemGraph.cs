// Stand-in for the host's SemGraph: the spectrum graph of the spectrum emission mask and ORFS screens: the spectral graph with the offsets' limit lines.
namespace Agilent.SA.Spectrum {
    [System.ComponentModel.DesignerCategory("")]
    public class SemGraph : SpectralGraph {
        public bool TitleTextVisible { get; set; }
    }
}
