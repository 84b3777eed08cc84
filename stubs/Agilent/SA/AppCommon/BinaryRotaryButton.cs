// Stand-in for the host's BinaryRotaryButton: a two-way rotary key control, with the two words of its readout.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BinaryRotaryButton : RotaryButton {
        public string BinaryLeftText { get; set; }
        public string BinaryRightText { get; set; }
        /// <summary>The labels of its choices, where the designer gives them.</summary>
        public string[] RotaryNElements { get; set; }

        /// <summary>Which of the two words the readout shows as chosen.</summary>
        public BinaryToggle Toggle { get; private set; }

        public void SetBinaryToggle(BinaryToggle toggle) {
            Toggle = toggle;
            Invalidate();
        }
    }
}
