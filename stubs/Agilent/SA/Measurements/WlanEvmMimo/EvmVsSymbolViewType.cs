// Stand-in for the host's EvmVsSymbolViewType: how the MIMO EVM vs symbol view groups its traces, by stream or by
// channel; the view settings, the container, the graphs and the scale menus name each grouping in their own way.
namespace Agilent.SA.Measurements.WlanEvmMimo {
    public enum EvmVsSymbolViewType {
        Streams, Channels, Normal = Streams, BySymbol = Streams, Stream = Streams, ByChannel = Channels,
    }
}
