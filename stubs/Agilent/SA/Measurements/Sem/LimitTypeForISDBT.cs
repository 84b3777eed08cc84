// Stand-in for the engine's ISDB-T mask limit type (the LimitTypeForISDBT setting): manual offsets, or the mask of a standard.
namespace Agilent.SA.Measurements.Sem {
    public enum LimitTypeForISDBT {
        Manual,
        JEITA,
        ABNTNonCritical,
        ABNTSubCritical,
        ABNTCritical,
        ISDBTsb,
        Standard,
    }
}
