// Stand-in for the host's GSM power vs time traces: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.MAC.GSM.Common {
    public class PvtTimeTraces {
    }
}
