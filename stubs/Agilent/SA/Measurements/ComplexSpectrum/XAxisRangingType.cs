// Stand-in for the engine's X axis ranging choices of the complex spectrum's I/Q window, in the order of its X reference positions.
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public enum XAxisRangingType {
        LeftRight,
        MidRightMid,
        RightLeft,
    }
}
