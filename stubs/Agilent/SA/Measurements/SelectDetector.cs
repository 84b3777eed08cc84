// Stand-in for the host's signal list detector choice: which of the three detectors a sort by
// detector level or delta reads.
namespace Agilent.SA.Measurements {
    public enum SelectDetector {
        Detector1,
        Detector2,
        Detector3,
    }
}
