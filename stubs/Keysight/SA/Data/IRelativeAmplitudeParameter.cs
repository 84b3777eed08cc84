// Stand-in for the host's IRelativeAmplitudeParameter: a relative amplitude setting (dB) within limits.
namespace Keysight.SA.Data {
    public interface IRelativeAmplitudeParameter : IDoubleParameter {
        /// <summary>The knob's clicks a full turn.</summary>
        int RpgTicksPerRevolution { get; set; }
        event System.EventHandler FormattedValueChanged;
    }
}
