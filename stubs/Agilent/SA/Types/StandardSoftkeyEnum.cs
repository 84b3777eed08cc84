// Stand-in for the host's StandardSoftkeyEnum: help topic numbers of the standard soft keys.
namespace Agilent.SA.Types {
    public enum StandardSoftkeyEnum {
        Hardkey = 1,
        Left,
        Right,
        MarkerControl,
    }
}
