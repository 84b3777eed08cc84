// Stand-in for the host's RBWType: the resolution bandwidth filter shapes.
namespace Agilent.SA.MAC.PhysicsEnums {
    public enum RBWType {
        Gaussian, FlatTop, Pentagonal, Flattop = FlatTop, RBWTypeGaussian = Gaussian, RBWTypeFlattop = FlatTop, RBWGaussianType = Gaussian, RBWFlattopType = FlatTop,
    }
}
