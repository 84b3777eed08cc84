// Stand-in for the host's BinaryRotaryButton: a two- or three-way rotary key control, with the words of its readout.
using System.Linq;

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

        // A key given its words (Left, Ctr, Right) and bound to an enum setting, with no choices of its own, steps through the
        // setting's values in order under those words.
        private void AddWordChoices() {
            if (HasChoices || RotaryText1 == null || SelectedEnumParameter == null || SelectedEnumParameter.Value == null) return;
            string[] words = { RotaryText1, RotaryText2, RotaryText3 };
            object value = SelectedEnumParameter.Value;
            object[] values = System.Enum.GetValues(value.GetType()).Cast<object>().Distinct().ToArray();
            for (int i = 0; i < values.Length && i < words.Length && words[i] != null; i++) AddElement(words[i], values[i]);
        }

        public override string ValueText {
            get { AddWordChoices(); return base.ValueText; }
        }

        protected override void OnClick(System.EventArgs e) {
            AddWordChoices();
            base.OnClick(e);
        }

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
