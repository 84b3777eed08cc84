// Stand-in for the host's DemodType enum: the choices the code names. AM, FM, PM, none and FM stereo come first,
// in the order of the analog demod graph's unit table (%, Hz, rad, none, Hz). STHidden, the AF spectrum's name for FM
// stereo, is Stereo.
namespace Agilent.SA.Types {
    public enum DemodType {
        AM,
        FM,
        PM,
        Off,
        Stereo,
        FMS,
        Peak,
        FPTrace,
        STHidden = Stereo,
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
