// Stand-in for the host's BinaryRotaryButton: a two-way rotary key control.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BinaryRotaryButton : RotaryButton {
    }
}
