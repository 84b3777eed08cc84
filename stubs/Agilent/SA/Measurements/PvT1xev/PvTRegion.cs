// Stand-in for the host's 1xEV-DO power vs time engine: the mask regions A to E (short names the same values) and the region kinds of the region limits panel.
namespace Agilent.SA.Measurements.PvT1xev {
    public enum PvTRegion {
        RegionA,
        RegionB,
        RegionC,
        RegionD,
        RegionE,
        PvT_Output,
        PvT_EpS,
        MccOut,
        PLT,
        MccTx,
        A = RegionA,
        B = RegionB,
        C = RegionC,
        D = RegionD,
        E = RegionE,
    }
}
