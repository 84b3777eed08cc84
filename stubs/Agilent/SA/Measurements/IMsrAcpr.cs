// Stand-in for the engine's MSR ACP measurement interface: its limit test switch and verdict.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public interface IMsrAcpr {
        IBooleanParameter LimitTest { get; }
        IBooleanParameter LimitTestResult { get; }
    }
}
