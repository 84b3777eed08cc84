// Stand-in for the host's averaging types of GSM power vs time.
namespace Agilent.SA.Types {
    public enum AverageTypePvTGsm {
        PwrRms,
        Log,
        Lin,
        LogVideo,
    }
}
