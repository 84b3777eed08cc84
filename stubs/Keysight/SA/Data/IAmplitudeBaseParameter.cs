// Stand-in for the host's IAmplitudeBaseParameter: an amplitude value with the unit it is kept in.
namespace Keysight.SA.Data {
    public interface IAmplitudeBaseParameter : IDoubleParameter {
        AntennaAmplitudeUnit InternalUnit { get; }
    }
}
