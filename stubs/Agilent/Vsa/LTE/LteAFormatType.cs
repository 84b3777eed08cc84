// Stand-in for the VSA LTE library's PUCCH ACK/NACK format enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteAFormatType {
        Bundling,
        FormatFs2a,
        FormatFs2na,
        OneCSR,
    }
}
