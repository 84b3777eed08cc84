// Stand-in for the host's LeftRight enum: the side a marker window sits on.
namespace Agilent.SA.Types {
    public enum LeftRight {
        Left,
        Right
    }
}
