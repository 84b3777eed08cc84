// Stand-in for the digital demodulation engine's RegisterNum enum: the filter registers.
namespace Agilent.SA.Measurements.DemodDig {
    public enum RegisterNum {
        Register1,
        Register2,
        Register3,
        Register4,
        Register5,
        Register6,
    }
}
