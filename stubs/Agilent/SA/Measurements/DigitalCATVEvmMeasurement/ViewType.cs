// Stand-in for the host's digital cable EVM view choice (the ViewSwitch setting): the screen's views in the container's order, each known under the names the presentation's files give it.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum ViewType {
        Polar,
        Quad,
        ChannelFrequencyResponse,
        ChannelImpulseResponse,
        BER,
        NumericResults,
        PeakTable,
        PreviewTrace,
        IQPolarConst = Polar,
        Constellation = Polar,
        MainspectraView = Polar,
        IQError = Quad,
        QuadView = Quad,
        ChannelFreqResponse = ChannelFrequencyResponse,
        ChannelFreqResponseView = ChannelFrequencyResponse,
        ChannelResponse = ChannelFrequencyResponse,
        congFreqRespSingleTrace = ChannelFrequencyResponse,
        ImpulseResponse = ChannelImpulseResponse,
        congCirAmpVsTime = ChannelImpulseResponse,
        MeasurementSetup = BER,
        NumericResult = NumericResults,
        TabularView = NumericResults,
    }
}
