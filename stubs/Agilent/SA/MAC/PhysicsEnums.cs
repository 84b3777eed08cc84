// Stand-in for the physics layer's enumerations (as nested types): the LO modes, single or dual loop, narrow or wide.
namespace Agilent.SA.MAC {
    public static class PhysicsEnums {
        public enum LOMode {
            SingleLoopNarrow,
            SingleLoopWide,
            DualLoopNarrow,
            DualLoopWide
        }
    }
}
