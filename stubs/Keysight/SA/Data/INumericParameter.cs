// Stand-in for the host's INumericParameter: a parameter holding a number (what an active-function key edits).
namespace Keysight.SA.Data {
    public interface INumericParameter : IParameter {
        // The unit text shown after the number.
        string FormattedValueSuffix { get; set; }
    }
}
