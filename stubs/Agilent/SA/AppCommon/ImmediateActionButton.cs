// Stand-in for the host's ImmediateActionButton: the control of an immediate-action key; its click presses the key.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class ImmediateActionButton : SoftKey {
    }
}
