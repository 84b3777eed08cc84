// Stand-in for the host's soft key ids: the help topic numbers of the hard keys' menus that a view hands to its panels.
namespace Agilent.Common.UI.Display {
    public static class SoftkeyID {
        public const int KeyMarker = 1001;
        public const int KeyMarkerFunc = 1002;
        public const int KeyMarkerSearch = 1003;
        public const int KeyMarkerToMarker = 1004;
        public const int KeyMeasRestart = 1005;
        public const int KeyMeasSetup = 1006;
        public const int KeySweep = 1007;
        public const int KeyX_Span_Spacing = 1008;
    }
}
