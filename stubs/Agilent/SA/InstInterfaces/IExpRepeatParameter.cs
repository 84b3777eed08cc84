// Stand-in for the host's IExpRepeatParameter: the average mode, exponential or repeat.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IExpRepeatParameter : IEnumParameter {
    }
}
