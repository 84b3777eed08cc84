// Stand-in for the host's W-CDMA code domain AlternativeScrambleCodeType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum AlternativeScrambleCodeType {
        Left,
        Right,
        Std,
    }
}
