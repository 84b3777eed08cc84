// Stand-in for the host's ACP bar results: the bars of the last measurement by index.
using System.Collections;

namespace Agilent.SA.Measurements.Acpr {
    public class BarDataResult {
        public int NumberOfBars { get { return BarDataCollection.Count; } }
        public Hashtable BarDataCollection { get; } = new Hashtable();
    }
}
