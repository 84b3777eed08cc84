// Stand-in for the host's SimpleSubPanelSoftKeyInfo: a key that opens a sub-panel (named by the mode setup panel, no member used).
namespace Agilent.SA.Application {
    public class SimpleSubPanelSoftKeyInfo : BranchSoftKeyInfo {
    }
}
