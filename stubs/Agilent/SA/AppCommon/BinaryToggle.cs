// Stand-in for the host's BinaryToggle: the position of a two-way toggle.
namespace Agilent.SA.AppCommon {
    public enum BinaryToggle {
        Position1,
        Position2,
        Left = Position1,
        Right = Position2,
    }
}
