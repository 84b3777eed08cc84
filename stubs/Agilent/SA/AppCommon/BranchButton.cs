// Stand-in for the host's BranchButton: a key control that opens another panel.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BranchButton : SoftKey {
    }
}
