// Stand-in for the host's Rotary3Toggle: the position of a three-way toggle.
namespace Agilent.SA.AppCommon {
    public enum Rotary3Toggle {
        Position1,
        Position2,
        Position3,
        HighAndCenter,
        RightLeft,
    }
}
