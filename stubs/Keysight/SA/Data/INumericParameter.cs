// Stand-in for the host's INumericParameter: a parameter holding a number (what an active-function key edits).
namespace Keysight.SA.Data {
    public interface INumericParameter : IParameter {
        // The unit text shown after the number.
        string FormattedValueSuffix { get; set; }
        /// <summary>The limits, as numbers of the parameter's type.</summary>
        object MinValue { get; set; }
        object MaxValue { get; set; }
    }
}
