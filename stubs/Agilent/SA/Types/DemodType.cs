// Stand-in for the host's DemodType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum DemodType {
        Off,
        AM,
        FM,
        PM,
        FMS,
        Stereo,
        Peak,
        FPTrace,
        STHidden,
        AmDemod = AM,
        FmDemod = FM,
        PmDemod = PM,
        None = Off,
        Analog = FM,
        Am = AM,
        Fm = FM,
        Pm = PM,
    }
}
