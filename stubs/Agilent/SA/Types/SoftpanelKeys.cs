// Stand-in for the host's soft-key ids: the number of each framework soft key a screen hands to a shared menu.
namespace Agilent.SA.Types {
    public static class SoftpanelKeys {
        public enum Softkeys {
            KeyBW = 1,
            KeyMarker,
            KeyMarkerFunction,
            KeyMarkerTo,
            KeyMkrAllOff,
            KeyMkrContPeakSearch,
            KeyMkrFilterDataPts,
            KeyMkrFilterMode,
            KeyMkrNextPeak,
            KeyMkrNextPeakLeft,
            KeyMkrNextPeakRight,
            KeyMkrNorm,
            KeyMkrPeakSearch,
            KeyMkrPkSearchDown,
            KeyMkrPkSearchUp,
            KeyMkrSelectMarker12,
            KeyMkrTarget,
            KeySpan,
            KeyTrace,
            KeyViewDisplay,
            KeyViewDisplayLayout,
        }
    }
}
