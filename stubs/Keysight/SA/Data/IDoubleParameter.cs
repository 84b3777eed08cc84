// Stand-in for the host's IDoubleParameter: a real-valued setting within limits.
using System;

namespace Keysight.SA.Data {
    public interface IDoubleParameter : IParameter<double>, INumericParameter {
        double MinValue { get; set; }
        double MaxValue { get; set; }
        IAccuracy Accuracy { get; set; }
        // How FormattedValue writes the value: "{0:A4}Hz" is 4 decimals with an engineering prefix, then the unit.
        string FormatString { get; set; }
        /// <summary>The unit text after the value as FormattedValue writes it ("" when none).</summary>
        string FormattedValueSuffix { get; set; }
        /// <summary>The value the parameter was made with.</summary>
        double DefaultValue { get; set; }
        /// <summary>The step of the up/down keys and of the knob.</summary>
        IStepProvider StepProvider { get; set; }
        IStepProvider RpgProvider { get; set; }
        event EventHandler MinValueChanged;
        event EventHandler MaxValueChanged;
    }
}
