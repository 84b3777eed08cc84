// Stand-in for the host's accessible text array (named by an alias of the disturbance analyzer's result control; no member is read).
namespace Agilent.SA.Instrument.Shared.Utils {
    public class AccessibleTextArray {
    }
}
