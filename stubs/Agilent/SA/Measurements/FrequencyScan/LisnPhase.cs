// Stand-in for the host's LISN phase and protective earth choices of the frequency scan's measure at marker.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum LisnPhase {
        L1,
        L2,
        L3,
        N,
    }

    public enum LisnPE {
        Grounded,
        Floating,
    }
}
