// Stand-in for the host's EMI stop choice: how a run ends (kept only).
namespace Agilent.SA.Measurements.EMI {
    public enum StopType {
        Continuous,
        Single,
    }
}
