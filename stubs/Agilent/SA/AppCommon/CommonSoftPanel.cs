// Stand-in for the host's CommonSoftPanel: the host's common soft panel control (its own keys are not rebuilt).
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class CommonSoftPanel : SoftPanel {
    }
}
