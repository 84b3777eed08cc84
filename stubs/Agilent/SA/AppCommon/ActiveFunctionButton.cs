// Stand-in for the host's ActiveFunctionButton: an active-function key control, with its binary (Auto/Man) readout shown or hidden.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class ActiveFunctionButton : SoftKey {
        public bool BinaryDataVisible { get; set; }
        /// <summary>Which half of a two-way key is lit (kept).</summary>
        public bool BinaryToggle { get; set; }
        /// <summary>The two words of the binary readout (Auto/Man, On/Off) and which one is lit.</summary>
        public string BinaryLeftText { get; set; }
        public string BinaryRightText { get; set; }

        /// <summary>The setting's value, and its Auto/Man (or the binary words') readout where it is shown.</summary>
        public override string ValueText {
            get {
                if (!BinaryDataVisible && SelectedDataParameter != null) return Agilent.SA.Application.ParameterText.Format(SelectedDataParameter);
                return BoundValue(BinaryLeftText ?? "Auto", BinaryRightText ?? "Man");
            }
        }

        /// <summary>A key bound to a setting, on a panel with keys of its own, becomes the panel's active function when pressed.</summary>
        protected override void OnClick(System.EventArgs e) {
            SoftPanel panel = Parent as SoftPanel;
            if (Enabled && SelectedDataParameter != null && panel != null && panel.PanelInfo == null) panel.CurrentActiveFunction = this;
            base.OnClick(e);
        }
    }
}
