// Stand-in for the host's help topic numbers of the hard keys whose panels are blank on the demodulation screens: one a key, each its own number.
namespace Agilent.SA.Measurements {
    public static class ShowHelpId {
        public const int SourceKeyIsPressed = 33001;
    }
}
