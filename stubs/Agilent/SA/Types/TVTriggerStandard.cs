// Stand-in for the host's TVTriggerStandard enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum TVTriggerStandard {
        MNTSC,
        JNTSC,
        NTSC443,
        MPAL,
        NPAL,
        CPAL,
        BPAL,
        PAL60,
        LSECAM
    }
}
