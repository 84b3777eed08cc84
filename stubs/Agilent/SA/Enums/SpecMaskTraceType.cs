// Stand-in for the host's trace indices of a channel power graph (SpecMaskTraceType).
namespace Agilent.SA.Enums {
    public enum SpecMaskTraceType {
        SpectrumResult,
        SpecMask,
    }
}
