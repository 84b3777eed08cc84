// Stand-in for the host's help mode: while it is on, a key press shows the key's help instead of acting. The start never turns it on.
namespace Agilent.SA.AppCommon {
    public static class AppHelpProvider {
        public static bool State { get; set; }

        /// <summary>Opens the help topic; the host's help viewer is not part of the stand-in.</summary>
        public static void Show(int helpContext) { }
    }
}
