// Stand-in for the host's results adapter: tells a result's listeners that new result data arrived.
using System;

namespace Agilent.SA.InstInterfaces {
    public class ResultsAdapter {
        public event Action ResultDataUpdated;

        public void OnResultDataUpdated() {
            ResultDataUpdated?.Invoke();
        }
    }
}
