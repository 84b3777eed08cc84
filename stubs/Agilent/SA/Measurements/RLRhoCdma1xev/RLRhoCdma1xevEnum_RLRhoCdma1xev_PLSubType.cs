// Stand-in for the host's 1xEV-DO reverse link physical layer subtypes measured.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_PLSubType {
        ALLUP,
    }
}
