// Stand-in for the host's 1xEV-DO reverse link rho active code channel detection.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan {
        _Auto,
        _Predefined,
        _Combination,
        AUTO = _Auto,
        PREDEFINED = _Predefined,
        COMBINATION = _Combination,
    }
}
