// Stand-in for the host's index into a panel's help topic list: the panel's own topic comes first.
namespace Agilent.SA.Application {
    public enum AppPanelIndex {
        Panel,
    }
}
