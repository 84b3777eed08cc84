// Stand-in for the host's IIntParameter: an integer setting within limits.
namespace Keysight.SA.Data {
    public interface IIntParameter : IParameter<int>, INumericParameter {
        int MinValue { get; set; }
        int MaxValue { get; set; }
        /// <summary>The format the value is shown in ("{0:D}").</summary>
        string FormatString { get; set; }
        /// <summary>A word shown after the value ("2 Slots").</summary>
        string FormattedValueSuffix { get; set; }
        /// <summary>The knob's step, and its clicks a full turn.</summary>
        IStepProvider RpgProvider { get; set; }
        int RpgTicksPerRevolution { get; set; }
    }
}
