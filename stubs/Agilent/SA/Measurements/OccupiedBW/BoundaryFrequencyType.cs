// Stand-in for the host's boundary frequency type: OBW and x dB boundaries shown as offsets from the center or as absolute frequencies.
namespace Agilent.SA.Measurements.OccupiedBW {
    public enum BoundaryFrequencyType {
        Offset,
        Absolute,
        FrequencyOffset = Offset,
    }
}
