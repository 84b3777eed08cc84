// Stand-in for the host's carrier annotation of a spectrum graph: one carrier's band (reference
// frequency plus offset, bandwidth) and its labels, drawn by the graph as a band with its name.
namespace Agilent.SA.Spectrum {
    public class CarrierInfoAnnotation {
        public CarrierInfoAnnotation(double refFreq, double offset, double bw, string numAnnot, string nameAnnot, string paramSetAnnot) {
            CarrierRefFreq = refFreq;
            CarrierOffset = offset;
            CarrierBW = bw;
            CarrierNumAnnnot = numAnnot;
            CarrierNameAnnot = nameAnnot;
            ParamSetAnnot = paramSetAnnot;
        }

        public double CarrierRefFreq { get; set; }
        public double CarrierOffset { get; set; }
        public double CarrierBW { get; set; }
        public string CarrierNumAnnnot { get; set; }
        public string CarrierNameAnnot { get; set; }
        public string ParamSetAnnot { get; set; }
        public double Center { get { return CarrierRefFreq + CarrierOffset; } }
    }
}
