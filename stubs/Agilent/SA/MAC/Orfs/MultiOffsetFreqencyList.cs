// Stand-in for the host's ORFS multi-offset frequency list: which offsets are measured.
namespace Agilent.SA.MAC.Orfs {
    public enum MultiOffsetFreqencyList {
        Standard,
        Short,
        Custom,
        CustomUserDefined,
        Edge900VS3G,
        LimitedCustom,
        Linear,
        Predefined3,
        ValueFrom100kHzRbw,
        WideBand,
    }
}
