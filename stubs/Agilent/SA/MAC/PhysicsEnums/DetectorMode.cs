// Stand-in for the physics layer's detector modes: what a trace point of a sweep is taken as.
namespace Agilent.SA.MAC.PhysicsEnums {
    public enum DetectorMode {
        NormalSubSweep,
        Avg,
        PosPeak,
        Sample,
        NegPeak,
    }
}
