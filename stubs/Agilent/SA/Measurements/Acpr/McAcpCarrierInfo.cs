// Stand-in for the engine's multi-carrier ACP carrier information: the carriers' count and offsets, each
// carrier's frequency, measured bandwidth, filter, on/off and sub-block, the RF bandwidth and the
// bandwidth of the carriers that are on.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr {
    public class McAcpCarrierInfo {
        public int NumberOfCarriers { get; set; }
        public IFrequencyParameterArray CarriersFreqOffset { get; set; }
        public Carrier[] McAcpCarrierInfoList { get; set; } = new Carrier[0];
        public double RFBW { get; set; }
        public int NumberOfActiveCarriers { get; set; }
        public double AggregatedChanMeasBw { get; set; }

        public class Carrier {
            public string CarrierAbsFreqFormattedValue { get; set; }
            public string ACPMeasNoiseBWText { get; set; }
            public string RRCFilterStateText { get; set; }
            public bool MeasureOn { get; set; }
            public int SubBlockIndex { get; set; }
        }
    }
}
