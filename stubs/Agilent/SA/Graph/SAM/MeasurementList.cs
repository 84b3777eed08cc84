// Stand-in for the host's summary (SAM) category: its name and the rows of its results.
using System.Collections.Generic;

namespace Agilent.SA.Graph.SAM {
    public class MeasurementList : List<MeasurementDetails> {
        public MeasurementList(string categoryName) {
            CategoryName = categoryName;
        }

        public string CategoryName { get; private set; }
    }
}
