// Stand-in for the engine's X reference positions of the complex spectrum's I/Q window.
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public enum XRefPositionEnum {
        Left,
        Center,
        Right,
    }
}
