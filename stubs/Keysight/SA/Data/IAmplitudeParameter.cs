// Stand-in for the host's IAmplitudeParameter: an amplitude setting, shown in the unit of its amplitude-unit parameter.
namespace Keysight.SA.Data {
    public interface IAmplitudeParameter : IDoubleParameter, IAmplitudeBaseParameter {
        // The unit the value is held in.
        new AntennaAmplitudeUnit InternalUnit { get; set; }
        IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        IImpedanceParameter Impedance { get; set; }
        // Set from a text: the amplitude it starts with.
        new string FormattedValue { get; set; }
        // The value in another amplitude unit.
        double GetValue(AntennaAmplitudeUnit unit);
    }
}
