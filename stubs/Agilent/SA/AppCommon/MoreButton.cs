// Stand-in for the host's MoreButton: the key control that turns to the next page of keys.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class MoreButton : SoftKey {
        public new ImmediateActionStyle ButtonStyle { get; set; }
        /// <summary>The panel the key turns to.</summary>
        public SoftPanel MoreContext { get; set; }
    }
}
