// Stand-in for the physics layer's LO modes: single or dual loop, narrow or wide.
namespace Agilent.SA.PhysicsEnums {
    public enum LOMode {
        SingleLoopNarrow,
        SingleLoopWide,
        DualLoopNarrow,
        DualLoopWide
    }
}
