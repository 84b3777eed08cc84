// Stand-in for the host's help file names: the name of the help file a panel's keys point to.
namespace Agilent.SA.AppCommon {
    public static class IdpHelpFileNames {
        public const string HelpFile = "Help.chm";
    }
}
