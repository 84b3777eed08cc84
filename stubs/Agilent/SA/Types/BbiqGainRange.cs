// Stand-in for the host's BbiqGainRange enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum BbiqGainRange {
        Zero,
        One,
        Two,
        Three,
        Gain0_dBmVertical, Gain12_dBmVertical, Gain18_dBmVertical, Gain6_dBmVertical,
    }
}
