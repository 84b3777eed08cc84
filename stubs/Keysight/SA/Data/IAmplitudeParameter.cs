// Stand-in for the host's IAmplitudeParameter: an amplitude setting, shown in the unit of its amplitude-unit parameter.
namespace Keysight.SA.Data {
    public interface IAmplitudeParameter : IAmplitudeBaseParameter {
        IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        IImpedanceParameter Impedance { get; set; }
    }
}
