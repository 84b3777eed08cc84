// Stand-in for the host's EmcStandard enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum EmcStandard {
        None,
        // No EMC standard: the EMI-off name of None.
        EmiOff = None,
        Cispr = 1,
        Mil = 2,
        Off = None,
    }
}
