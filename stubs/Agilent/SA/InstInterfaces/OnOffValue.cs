// Stand-in for the host's OnOffValue enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum OnOffValue {
        Off,
        On,
        ON = On,
        OFF = Off,
    }
}
