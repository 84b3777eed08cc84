// Stand-in for the host's DTMB EVM view choice (the DispViewType setting): the measurement's views in
// their order, each view known under the names the presentation's files give it.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum ViewType {
        Waveform = 0,
        EVM = 0,
        IQConstellationView = 0,
        MultiCarrierSummaryView = 0,
        Dump = 1,
        EV = 1,
        IQErrorQuad = 1,
        IQErrorQuadView = 1,
        IQ_EVM = 1,
        Constellation = 2,
        FR = 2,
        ChannelFrequencyResponse = 2,
        ChannelFrequencyResponseView = 2,
        SCDP_ChannelRsp = 2,
        Grid = 3,
        IR = 3,
        ChannelImpulseResponseView = 3,
        ErrorVsTime = 3,
        SCDP_Timing = 3,
        MagFreqResponse = 4,
        SpecFlatness = 4,
        SpectrumFlatness = 4,
        SCDP_SpecFlatness = 4,
        AALView = 4,
        ResultSummary = 5,
        NR = 5,
        FrameSummaryView = 5,
    }
}
