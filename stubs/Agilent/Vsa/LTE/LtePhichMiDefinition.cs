// Stand-in for the VSA LTE library's PHICH Mi definition enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePhichMiDefinition {
        Standard,
        Ones,
    }
}
