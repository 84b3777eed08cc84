// Stand-in for the host's VSA data register: a trace's data copied and kept, with the time it was measured.
using System;

namespace Agilent.SA.Measurements.VSA {
    public class DataRegister {
        public bool IsEmpty { get { return Data == null; } }
        public DateTime MeasureTime { get; set; }
        public double[] Data { get; set; }
        public string DataName { get; set; }
    }
}
