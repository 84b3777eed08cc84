// Stand-in for the host's EmcStandard enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum EmcStandard {
        // The bars write the member's name: each word stands where the runtime's name search lands.
        None = 0, Off = None, EmiOff = None,
        Cispr = 1, CISPR = Cispr,
        Mil = 2, MIL = Mil,
        Custom = 3,
        MIL_STD = 4,
    }
}
