// Stand-in for the engine's fixed marker adjustment choice: whether a fixed marker's X or Y is edited.
namespace Agilent.SA.Measurements.ADemod {
    public enum fixedMarkerAdjType {
        FIXED_PT_X,
        FIXED_PT_Y,
    }
}
