// Stand-in for the physics layer's resolution bandwidth filter shapes.
namespace Agilent.SA.PhysicsEnums {
    public enum RBWType {
        Gaussian, FlatTop,
        Flattop = FlatTop,
    }
}
