// Stand-in for the VSA LTE library's PDCCH bit vector choice enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePdcchBitVectorSelect {
        Mod0,
        Mod1,
    }
}
