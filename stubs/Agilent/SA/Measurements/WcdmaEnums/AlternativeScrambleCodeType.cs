// Stand-in for the host's W-CDMA scramble code: standard or the left/right alternative codes.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum AlternativeScrambleCodeType {
        STD,
        ALT1,
        ALT2,
    }
}
