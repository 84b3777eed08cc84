// Stand-in for the host's radio settings panel description: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.Settings.PresentationItems {
    public class RadioPanelInfo {
    }
}
