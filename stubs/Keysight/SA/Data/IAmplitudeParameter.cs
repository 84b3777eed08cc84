// Stand-in for the host's IAmplitudeParameter: a amplitude setting (dBm) within limits.
namespace Keysight.SA.Data {
    public interface IAmplitudeParameter : IDoubleParameter {
    }
}
