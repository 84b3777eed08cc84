// Stand-in for the host's IFrequencyParameter: a frequency setting (Hz) within limits.
namespace Keysight.SA.Data {
    public interface IFrequencyParameter : IDoubleParameter {
        /// <summary>How many digits the value shows.</summary>
        IAccuracy Accuracy { get; set; }
        /// <summary>Raised when the default value changes.</summary>
        event System.EventHandler DefaultValueChanged;
    }
}
