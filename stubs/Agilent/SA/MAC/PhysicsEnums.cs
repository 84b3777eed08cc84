// Stand-in for the physics layer's enumerations (a namespace, as panels import it): the LO modes, single or dual loop, narrow or wide, and the resolution bandwidth filter shapes.
namespace Agilent.SA.MAC.PhysicsEnums {
    public enum LOMode {
        SingleLoopNarrow,
        SingleLoopWide,
        DualLoopNarrow,
        DualLoopWide,
        CR164SNarrow,
        CR164SWide,
        CR300DNarrow,
        Manual,
        LowNoiseWide,
        FastLock,
        WideBandwidthManual,
        WideBandwidthWide,
        XO,
        CIA,
    }

    public enum RBWType {
        // A graph writes the member's name: each word stands where the runtime's name search lands.
        RBWTypeGaussian = Gaussian, Gaussian = 0, RBWGaussianType = Gaussian,
        FlatTop = 1, Flattop = FlatTop, RBWTypeFlattop = FlatTop, RBWFlattopType = FlatTop, Pentagonal = 2,
    }
}
