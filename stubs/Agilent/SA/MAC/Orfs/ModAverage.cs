// Stand-in for the host's ORFS modulation average type: log power or power (RMS).
namespace Agilent.SA.MAC.Orfs {
    public enum ModAverage {
        LogPwr,
        Pwr,
        LogPwrAvgVideo,
        PwrAvgRms,
    }
}
