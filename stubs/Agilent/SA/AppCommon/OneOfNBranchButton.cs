// Stand-in for the host's OneOfNBranchButton: a key control showing a choice that opens the panel of choices.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class OneOfNBranchButton : SoftKey {
    }
}
