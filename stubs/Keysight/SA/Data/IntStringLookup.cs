// Stand-in for the host's lookup between trace numbers and names: a table from trace numbers to names.
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class IntStringLookup : Dictionary<int, string> {
    }
}
