// Stand-in for the host's EvmVsSymbolViewType: how the MIMO EVM vs symbol view groups its traces.
namespace Agilent.SA.Measurements.WlanEvmMimo {
    public enum EvmVsSymbolViewType {
        Normal, BySymbol, ByChannel, Stream, Streams, Channels,
    }
}
