// Stand-in for the host's SoftKey: a soft key control whose text is its label lines.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class SoftKey : SoftKeyBase {
        private string _label1;
        private string _label2;
        private string _label3;

        public string LabelText1 {
            get { return _label1; }
            set { _label1 = value; UpdateLabel(); }
        }

        public string LabelText2 {
            get { return _label2; }
            set { _label2 = value; UpdateLabel(); }
        }

        public string LabelText3 {
            get { return _label3; }
            set { _label3 = value; UpdateLabel(); }
        }

        // The label lines, or null where the key has none.
        private string Lines() {
            string lines = string.IsNullOrEmpty(_label2) ? _label1 : _label1 + "\n" + _label2;
            if (!string.IsNullOrEmpty(_label3))
                lines += "\n" + _label3;
            return string.IsNullOrEmpty(lines) ? null : lines;
        }

        private void UpdateLabel() {
            base.Text = Lines();
        }

        /// <summary>The key's text: its label lines where it has any (a text set beside them, such as the control's name, is not shown).</summary>
        public override string Text {
            get { return base.Text; }
            set { base.Text = Lines() ?? value; }
        }

        /// <summary>How the key is drawn (a style enum of its kind), kept only.</summary>
        public object ButtonStyle { get; set; }

        /// <summary>The panel info the key opens, where it opens one.</summary>
        public Agilent.SA.Application.SoftPanelActivationInfo BranchContextInfo { get; set; }

        /// <summary>Raised when the key is pressed while disabled.</summary>
        public event System.EventHandler DisabledClick;

        protected override void OnClick(System.EventArgs e) {
            if (!Enabled) {
                if (DisabledClick != null) DisabledClick(this, e);
                return;
            }
            base.OnClick(e);
        }
    }
}
