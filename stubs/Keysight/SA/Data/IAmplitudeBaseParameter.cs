// Stand-in for the host's IAmplitudeBaseParameter: an amplitude value with the unit it is kept in.
namespace Keysight.SA.Data {
    public interface IAmplitudeBaseParameter : IDoubleParameter {
        AntennaAmplitudeUnit InternalUnit { get; }
        /// <summary>The unit the amplitude is shown in, and the impedance it is converted at.</summary>
        IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        IImpedanceParameter Impedance { get; set; }
    }
}
