// Stand-in for the host's default directory choices of an import panel: the user's files or the
// files that come with the instrument.
namespace Agilent.SA.AppCommon {
    public enum DefaultDirectory {
        User,
        Embedded,
        Preload = Embedded,
        Preloaded = Embedded,
    }
}
