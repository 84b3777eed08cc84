// Stand-in for the host's DTMB EVM polar graph drawing choice (the "VecAndConstln" setting): vectors only, points only, or both.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum PolarDrawing {
        Vector,
        Constellation,
        VectorAndConstellation,
    }
}
