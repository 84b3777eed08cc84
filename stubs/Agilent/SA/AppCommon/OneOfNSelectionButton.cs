// Stand-in for the host's OneOfNSelectionButton: a choice key control of a panel with keys of its own (a choice key that
// opens no branch: the GPSA export panel puts one where its branch choice key stands).
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class OneOfNSelectionButton : OneOfNSelectionBranchButton {
    }
}
