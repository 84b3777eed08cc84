// Stand-in for the host's CisprPresets enum: the CISPR bands whose settings the EMI preset keys load.
namespace Agilent.SA.Types {
    public enum CisprPresets {
        A,
        B,
        C,
        D,
        E,
        CD,
        CisprA = A,
        CisprB = B,
        CisprC = C,
        CisprD = D,
        CisprE = E,
        CisprCD = CD,
    }
}
