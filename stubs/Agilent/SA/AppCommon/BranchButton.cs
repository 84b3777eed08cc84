// Stand-in for the host's BranchButton: a key control that opens another panel, with its indirect readout.
using System;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BranchButton : BranchButtonBase {
        public string IndirectText { get; set; }
        /// <summary>The panel the key opens.</summary>
        public SoftPanel BranchContext { get; set; }

        /// <summary>A click runs the key's handlers, then opens its branch in the panel manager that shows its panel,
        /// unless a handler has already left that panel.</summary>
        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            if (!Enabled)
                return;
            OnBranchActive(e);
            SoftPanel panel = Parent as SoftPanel;
            SoftPanelContainer container = panel == null ? null : panel.ParentControl as SoftPanelContainer;
            if (BranchContext != null && container != null && container.CurrentContext == panel)
                container.SetContext(BranchContext);
        }

        /// <summary>Called before the key opens its branch.</summary>
        protected virtual void OnBranchActive(EventArgs e) {
        }
    }
}
