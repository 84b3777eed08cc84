// Stand-in for the host's BinaryRotaryButton: a two- or three-way rotary key control, with the words of its readout.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BinaryRotaryButton : RotaryButton {
        public string BinaryLeftText { get; set; }
        public string BinaryRightText { get; set; }
        /// <summary>The labels of its choices, where the designer gives them.</summary>
        public string[] RotaryNElements { get; set; }

        /// <summary>Which of the two words the readout shows as chosen.</summary>
        public BinaryToggle Toggle { get; private set; }

        /// <summary>The three words of a three-way readout, and which of them is chosen.</summary>
        public string RotaryText1 { get; set; }
        public string RotaryText2 { get; set; }
        public string RotaryText3 { get; set; }
        public Rotary3Toggle Toggle3 { get; private set; }

        public void SetRotary3Toggle(Rotary3Toggle toggle) {
            Toggle3 = toggle;
            Invalidate();
        }

        public void SetBinaryToggle(BinaryToggle toggle) {
            Toggle = toggle;
            Invalidate();
        }
    }
}
