// Stand-in for the host's 1xEV-DO rho measured slot type: active or idle slots.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum MeasSlotType {
        Active,
        Idle,
    }
}
