// Stand-in for the host's OneOfNSelectionButton: a choice key control of a panel with keys of its own.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class OneOfNSelectionButton : SoftKey {
    }
}
