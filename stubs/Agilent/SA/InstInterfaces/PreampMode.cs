// Stand-in for the host's PreampMode enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum PreampMode {
        Off,
        PreampLow,
        PreampFull,
        LowBand,
        FullRange
    }
}
