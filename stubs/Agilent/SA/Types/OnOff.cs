// Stand-in for the host's OnOff enum: the two choices a drop-down shows for a boolean setting.
namespace Agilent.SA.Types {
    public enum OnOff {
        Off,
        On,
    }
}
