// Stand-in for the host's 1xEV-DO reverse link rho sync type: pilot or auxiliary pilot.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType {
        _Pilot,
        _AuxPilot,
        PILOT = _Pilot,
    }
}
