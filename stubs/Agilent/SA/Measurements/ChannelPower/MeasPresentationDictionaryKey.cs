// Stand-in for the host's names of the marker settings in a channel power measurement's dictionary.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum MeasPresentationDictionaryKey {
        MarkerTraceEnum,
        SelectedMarker,
    }
}
