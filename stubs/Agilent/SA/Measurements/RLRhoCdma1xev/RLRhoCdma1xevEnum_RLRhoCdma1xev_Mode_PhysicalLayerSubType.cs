// Stand-in for the host's 1xEV-DO reverse link physical layer subtype of the mode: revision A or B.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Mode_PhysicalLayerSubType {
        REVA,
        REVB,
    }
}
