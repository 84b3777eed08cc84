// Stand-in for the host's IAmplitudeUnitParameter: the Y axis unit choice (an enum parameter of AntennaAmplitudeUnit).
namespace Keysight.SA.Data {
    public interface IAmplitudeUnitParameter : IEnumParameter {
    }
}
