// Stand-in for the host's BranchButton: a key control that opens another panel, with its indirect readout.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BranchButton : BranchButtonBase {
        public string IndirectText { get; set; }
        /// <summary>The panel the key opens.</summary>
        public SoftPanel BranchContext { get; set; }
    }
}
