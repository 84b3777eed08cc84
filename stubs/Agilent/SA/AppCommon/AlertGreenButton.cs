// Stand-in for the host's AlertGreenButton: a green alert key control (Restore Mode Defaults); the host asks first with a message box, the stand-in takes it as confirmed.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class AlertGreenButton : AlertImmediateActionButton {
        public new GreenButtonStyle ButtonStyle { get; set; }
    }
}
