// Stand-in for the host's OnOffHighAuto enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum OnOffHighAuto {
        Off,
        High,
        On
    }
}
