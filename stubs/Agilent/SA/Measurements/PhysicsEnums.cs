// Stand-in for the physics layer's enumerations as the measurement panels reach them (nested types): the LO modes, single or dual loop, narrow or wide, and the resolution bandwidth filter shapes.
namespace Agilent.SA.Measurements {
    public static class PhysicsEnums {
        public enum LOMode {
            SingleLoopNarrow,
            SingleLoopWide,
            DualLoopNarrow,
            DualLoopWide
        }

        /// <summary>The resolution bandwidth filter shapes.</summary>
        public enum RBWType {
            Gaussian,
            Flattop,
            RBWGaussianType = Gaussian,
            RBWFlattopType = Flattop,
        }
    }
}
