// Stand-in for the host's 1xEV-DO reverse link rho predefined data channel modulation of subtype 2 and 3.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23 {
        _OFF,
        _B4,
        _Q4,
        _Q2,
        _Q4Q2,
        _E4E2,
    }
}
