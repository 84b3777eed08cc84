// Stand-in for the host's ISwitchableParameterArray: switchable parameters by index (marker Y container, ...).
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public interface ISwitchableParameterArray : IEnumerable<ISwitchableParameter> {
        ISwitchableParameter this[int index] { get; }
        int FindIndex(object element);
    }
}
