// Stand-in for the host's sub-block annotation of a spectrum graph: a sub-block's band and name.
namespace Agilent.SA.Spectrum {
    public class SubBlockAnnotation {
        public SubBlockAnnotation(double centerFreq, double bw, string nameAnnot) {
            SubBlockCenterFreq = centerFreq;
            SubBlockBW = bw;
            SubBlockNameAnnot = nameAnnot;
        }

        public double SubBlockCenterFreq { get; set; }
        public double SubBlockBW { get; set; }
        public string SubBlockNameAnnot { get; set; }
    }
}
