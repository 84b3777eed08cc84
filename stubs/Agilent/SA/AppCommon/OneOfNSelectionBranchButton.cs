// Stand-in for the host's OneOfNSelectionBranchButton: a choice key control of a panel with keys of its own that also opens a panel of its own (its branch).
using System;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class OneOfNSelectionBranchButton : BranchButton {
        /// <summary>Raised before the key opens its branch.</summary>
        public event EventHandler BranchButtonActive;

        protected override void OnBranchActive(EventArgs e) {
            if (BranchButtonActive != null) BranchButtonActive(this, e);
        }

        public void SetMultilineLabels(params string[] labels) {
            LabelText1 = labels.Length > 0 ? labels[0] : null;
            LabelText2 = labels.Length > 1 ? labels[1] : null;
            LabelText3 = labels.Length > 2 ? labels[2] : null;
        }

        public void SetMultilineSupplemental(params string[] lines) {
            SupplementalText = string.Join("\n", lines);
        }
    }
}
