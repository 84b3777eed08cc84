// Stand-in for the host's spot frequency measurement type: the phase noise of the carrier, or the analyzer's noise floor.
namespace Agilent.SA.Measurements.SpotFrequency {
    public enum MeasType {
        PhaseNoise,
        DanlFloor,
    }
}
