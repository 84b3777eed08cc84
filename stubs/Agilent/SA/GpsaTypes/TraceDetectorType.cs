// Stand-in for the host's trace detector type of the swept engine (the frequency scan screen only
// names it through an alias).
namespace Agilent.SA.GpsaTypes {
    public enum TraceDetectorType {
    }
}
