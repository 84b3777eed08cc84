// Stand-in for the host's spectrum graph with meters (the IF monitor's): the scan spectrum graph
// across the span with the marker readout.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectrumGraphwithMeters : FreqScanSpectrum {
        public SpectrumGraphwithMeters(IDataDictionary data) : base(null) {
            Data = data;
        }

        public IDataDictionary Data { get; private set; }
        public MarkerReadOut MarkerReadOut { get; } = new MarkerReadOut();
    }
}
