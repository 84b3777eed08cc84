// Stand-in for the host's result metrics description: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.Measurements {
    public class ResultMetricsInfo {
    }
}
