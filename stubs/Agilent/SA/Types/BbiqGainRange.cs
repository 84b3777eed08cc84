// Stand-in for the host's BbiqGainRange enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum BbiqGainRange {
        Zero,
        One,
        Two,
        Three,
        _0Point125V,
        _0Point25V,
        _0Point5V,
        _1V,
        Gain0_dBmVertical = Zero,
        Gain6_dBmVertical = One,
        Gain12_dBmVertical = Two,
        Gain18_dBmVertical = Three,
    }
}
