// Stand-in for the host's DVB-T/H EVM views: the container's names, then the names the panels, marker handler and scale menus give them.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum ViewType {
        Polar, IqError, FreqResponse, Impulse, TPSDecoding, BERResults, DVBNumericResults, MERvsTime,
        PeakTable, FlatnessDiff, SpectralFlatness, FreqErrorVsSymbol, Burst,
        IQPolar = Polar, Summary = Polar, IQError = IqError, IQErrorQuadMeasured = IqError, IqErrorVsSymbol = IqError,
        FreqResp = FreqResponse, ChannelFreqResponse = FreqResponse, FrequencyResponse = FreqResponse,
        ImpulseResp = Impulse, ChannelImpulseResponse = Impulse, IqErrorVsTime = Impulse, AMAMCompensation = Impulse,
        BERView = BERResults, DVBNumericResult = DVBNumericResults, MERvsTimeView = MERvsTime, MerVsTime = MERvsTime, MevsTime = MERvsTime, Magnitude = MERvsTime,
    }
}
