// Stand-in for the host's DVB-T/H EVM FFT start position in the guard interval, in eighths.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum FFTStartPosEnum {
        Zero, OneEighth, TwoEighth, ThreeEighth, FourEighth, FiveEighth, SixEighth, SevenEighth, EightEighth,
        p0_8 = Zero, p1_8 = OneEighth, p2_8 = TwoEighth, p3_8 = ThreeEighth, p4_8 = FourEighth, p5_8 = FiveEighth, p6_8 = SixEighth, p7_8 = SevenEighth, p8_8 = EightEighth,
    }
}
