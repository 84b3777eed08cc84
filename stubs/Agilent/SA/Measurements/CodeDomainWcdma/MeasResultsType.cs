// Stand-in for the host's W-CDMA code domain result kinds: absolute or relative.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum MeasResultsType {
        Abs,
        Rel,
        phase,
        REL = Rel,
        Relative = Rel,
    }
}
