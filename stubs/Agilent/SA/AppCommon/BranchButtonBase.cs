// Stand-in for the host's BranchButtonBase: the key control of a branch key, holding the data its key info was given.
namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class BranchButtonBase : SoftKey {
        /// <summary>The value the key stands for (its key info's ButtonData): the soft key's own, which a one-of-N group orders by.</summary>
        public new object ButtonData { get { return base.ButtonData; } set { base.ButtonData = value; } }
    }
}
