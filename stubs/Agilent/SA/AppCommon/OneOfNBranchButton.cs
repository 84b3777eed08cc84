// Stand-in for the host's OneOfNBranchButton: a key control showing a choice (its readback) that opens the panel of choices.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class OneOfNBranchButton : SoftKey {
        public new OneOfNBranchStyle ButtonStyle { get; set; }
        public string Readback1 { get; set; }
        public string Readback2 { get; set; }
    }
}
