// Stand-in for the VSA LTE library's PUCCH format enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePucchFormatType {
        Format1,
        Format1a,
        Format1b,
        Format2,
        Format2a,
        Format2b,
        Format3,
        Bundling,
        FormatFs2a,
        FormatFs2na,
        OneCSR,
    }
}
