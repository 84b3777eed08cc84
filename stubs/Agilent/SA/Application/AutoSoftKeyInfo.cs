// Stand-in for the host's Auto key: an immediate action that shows Auto while its Auto flag (or bound boolean) is set.
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class AutoSoftKeyInfo : ImmediateActionSoftKeyInfo, IAutoSoftKeyInfo {
        public bool Auto { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }

        public override string StateText {
            get {
                bool auto = SelectedBooleanParameter != null ? SelectedBooleanParameter.Value : Auto;
                return auto ? "Auto" : base.StateText;
            }
        }

        /// <summary>A bound Auto key turns its boolean on, then acts as an immediate action.</summary>
        protected override void OnPress() {
            if (SelectedBooleanParameter != null) SelectedBooleanParameter.Value = true;
            base.OnPress();
        }
    }
}
