// Stand-in for the host's Auto one-of-N key: a one-of-N branch key whose readback is marked Auto while its Auto state is set.
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class AutoOneOfNSoftKeyInfo : OneOfNBranchSoftKeyInfo, IAutoOneOfNSoftKeyInfo {
        public bool Auto { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public IBooleanParameter AutoParameter { get; set; }
        public System.Collections.Generic.List<string> RotaryTexts { get; set; }

        /// <summary>The rotary style, when the key was given one in place of a one-of-N branch style.</summary>
        public Agilent.SA.AppCommon.RotaryStyle? RotaryStyle { get; private set; }

        System.Enum IAutoOneOfNSoftKeyInfo.ButtonStyle {
            get { return RotaryStyle.HasValue ? (System.Enum)RotaryStyle.Value : ButtonStyle; }
            set {
                if (value is Agilent.SA.AppCommon.OneOfNBranchStyle)
                    ButtonStyle = (Agilent.SA.AppCommon.OneOfNBranchStyle)value;
                RotaryStyle = value as Agilent.SA.AppCommon.RotaryStyle?;
            }
        }

        public override string StateText {
            get {
                bool auto = SelectedBooleanParameter != null ? SelectedBooleanParameter.Value : Auto;
                string value = base.StateText;
                return auto ? (value + " Auto").Trim() : value;
            }
        }
    }
}
