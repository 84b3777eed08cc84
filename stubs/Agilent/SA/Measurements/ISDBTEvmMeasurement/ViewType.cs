// Stand-in for the host's ISDB-T EVM views: the container's names, then the names the panels and marker handler give them.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum ViewType {
        IQPolar, IQError, ChannelFreqResponse, ChannelImpulseResp, SpectralFlatness, TMCCDecoding, ACDecoding, TmmConfig, MERvsSegment, NumericResult,
        BlockSummaryView, BlockDemodView, BlockAllView, BlockListView, ChannelImpulseResponse,
        IQPolarView = IQPolar, ConstellationDiagram = IQPolar, ConstellationView = IQPolar,
        IQErrorView = IQError, Constellation = IQError, MERView = IQError,
        FrequencyResponse = ChannelFreqResponse, FreqResponse = ChannelFreqResponse, ChannelFFResponse = ChannelFreqResponse, ChannelFreqRespView = ChannelFreqResponse,
        ImpulseResponse = ChannelImpulseResp, CIR = ChannelImpulseResp, TimeSymbolEvm = ChannelImpulseResp, ChannelCIRView = ChannelImpulseResp,
        SegmentSpectFlatness = SpectralFlatness, SpecFlatView = SpectralFlatness, TmccTable = TMCCDecoding, TmccDecode = TMCCDecoding,
        AcTable = ACDecoding, TmmConfigView = TmmConfig, MerSegmentView = MERvsSegment, NumericPlot = NumericResult,
    }
}
