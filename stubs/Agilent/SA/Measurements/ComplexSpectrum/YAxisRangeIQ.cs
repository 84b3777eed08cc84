// Stand-in for the engine's Y axis ranging choices of the complex spectrum's I/Q window, in the order of its Y reference positions.
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public enum YAxisRangeIQ {
        Top,
        MidTopMid,
        Bottom,
    }
}
