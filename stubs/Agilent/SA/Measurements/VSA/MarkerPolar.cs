// Stand-in for the host's VSA MarkerPolar enum: the polar marker readout choices.
namespace Agilent.SA.Measurements.VSA {
    public enum MarkerPolar {
        Linear,
        Log,
    }
}
