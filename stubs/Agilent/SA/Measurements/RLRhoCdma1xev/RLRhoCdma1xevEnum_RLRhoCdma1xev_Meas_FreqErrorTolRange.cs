// Stand-in for the host's 1xEV-DO reverse link rho frequency error tolerance range.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange {
        _Normal,
        _Narrow,
        _Wide,
        Normal = _Normal,
        StandardTolerance = _Normal,
    }
}
