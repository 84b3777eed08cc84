// Stand-in for the host's EmcStandard enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum EmcStandard {
        None,
        Cispr,
        Mil,
        Custom,
        MIL_STD,
        EmiOff = None,
        CISPR = Cispr,
        MIL = Mil,
        Off = None,
    }
}
