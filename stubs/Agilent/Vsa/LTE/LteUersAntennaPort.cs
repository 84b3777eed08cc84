// Stand-in for the VSA LTE library's UE-RS antenna port enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteUersAntennaPort {
        LteUersAntennaPort5,
        LteUersAntennaPort7,
        LteUersAntennaPort8,
        LteUersAntennaPort11,
    }
}
