// Stand-in for the host's BbiqGainRange enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum BbiqGainRange {
        Zero,
        One,
        Two,
        Three,
        // The ranges by name: 0, 6, 12 and 18 dB of gain (1, 0.5, 0.25 and 0.125 V peak).
        Gain0_dBmVertical = Zero,
        Gain6_dBmVertical = One,
        Gain12_dBmVertical = Two,
        Gain18_dBmVertical = Three
    }
}
