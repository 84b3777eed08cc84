// Stand-in for the host's PvTRegion: the regions of a power vs time mask.
namespace Agilent.SA.Measurements.PvT {
    public enum PvTRegion {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        RegionA = A,
        RegionB = B,
        RegionC = C,
        RegionD = D,
        RegionE = E,
        RegionF = F,
        RegionG = G,
        RegionH = H,
        RegionI = I,
        RegionJ = J,
        RegionK = K,
        RegionL = L,
    }
}
