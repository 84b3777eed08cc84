// Stand-in for the host's BranchButtonBase: the key control of a branch key, holding the data its key info was given; an
// immediate-action key control too, as the panels' click handlers cast a pressed choice key (a branch key) to one.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BranchButtonBase : ImmediateActionButton {
        /// <summary>The value the key stands for (its key info's ButtonData): the soft key's own, which a one-of-N group orders by.</summary>
        public new object ButtonData { get { return base.ButtonData; } set { base.ButtonData = value; } }
    }
}
