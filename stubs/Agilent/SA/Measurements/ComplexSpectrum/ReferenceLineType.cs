// Stand-in for the engine's reference line places of a time axis (left edge, middle, right edge), as XAxisTimeDomain reads them.
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public enum ReferenceLineType {
        Left,
        Mid,
        Right,
    }
}
