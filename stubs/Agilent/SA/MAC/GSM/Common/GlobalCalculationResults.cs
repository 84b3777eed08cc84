// Stand-in for the host's GSM calculation results: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.MAC.GSM.Common {
    public class GlobalCalculationResults {
    }
}
