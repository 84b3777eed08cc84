// Stand-in for the host's IRelativeAmplitudeParameter: a relative amplitude setting (dB) within limits.
namespace Keysight.SA.Data {
    public interface IRelativeAmplitudeParameter : IDoubleParameter {
        event System.EventHandler FormattedValueChanged;
    }
}
