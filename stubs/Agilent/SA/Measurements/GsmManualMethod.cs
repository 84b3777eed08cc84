// Stand-in for the host's GsmManualMethod: how a GSM measurement is forced when not auto.
namespace Agilent.SA.Measurements {
    public enum GsmManualMethod {
        ForceSynchronous,
        SelectedResults,
    }
}
