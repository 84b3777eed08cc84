// Stand-in for the host's catalog of the measurements' help contexts: the help numbers the menus name (none read yet by the screens that are built).
namespace Agilent.SA.Measurements {
    public static class HelpStrings {
    }
}
