// Stand-in for the host's IAutoOneOfNSoftKeyInfo: a one-of-N branch key that also shows an Auto state.
namespace Agilent.SA.Application {
    public interface IAutoOneOfNSoftKeyInfo : IOneOfNBranchSoftKeyInfo {
        bool Auto { get; set; }
        /// <summary>The parameter that holds the Auto state.</summary>
        Keysight.SA.Data.IBooleanParameter AutoParameter { get; set; }
        // The key's look: a one-of-N branch style, or a rotary style for a key that steps through its choices.
        new System.Enum ButtonStyle { get; set; }
        Keysight.SA.Data.IBooleanParameter SelectedBooleanParameter { get; set; }
        /// <summary>The texts the key shows for its boolean's true and false.</summary>
        System.Collections.Generic.List<string> RotaryTexts { get; set; }
    }
}
