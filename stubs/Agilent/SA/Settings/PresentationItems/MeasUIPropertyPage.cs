// Stand-in for the host's measurement property page: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.Settings.PresentationItems {
    public class MeasUIPropertyPage {
    }
}
