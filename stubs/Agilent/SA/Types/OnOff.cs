// Stand-in for the host's instrument setting OnOff: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum OnOff {
        Off,
        On,
    }
}
