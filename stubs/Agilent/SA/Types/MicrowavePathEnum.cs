// Stand-in for the host's MicrowavePathEnum enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum MicrowavePathEnum {
        MPB,
        Full,
        LNPPreselect,
        Standard,
        LowNoisePath,
        MicrowavePreselectorBypass,
        FullBypass,
        Lnp,
        Mpb = MPB,
        STD = Standard,
        LNP = LowNoisePath,
        FP = FullBypass,
    }
}
