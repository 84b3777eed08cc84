// Stand-in for the host's BbiqGainRange enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum BbiqGainRange {
        Zero,
        One,
        Two,
        Three
    }
}
