// Stand-in for the host's soft panel view type: a panel shown as a menu of keys.
namespace Agilent.SA.Application {
    public enum SoftPanelViewType {
        Menu,
    }
}
