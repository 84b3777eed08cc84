// Stand-in for the VSA LTE library's PUSCH slot mirroring enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePuschMirroring {
        Off,
        EvenOdd,
        OddEven,
    }
}
