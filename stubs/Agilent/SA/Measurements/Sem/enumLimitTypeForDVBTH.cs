// Stand-in for the engine's digital video mask limit type (the LimitTypeForDigitalVideo setting): manual offsets, or the non-critical or critical mask.
namespace Agilent.SA.Measurements.Sem {
    public enum enumLimitTypeForDVBTH {
        LimitTypeManual,
        LimitTypeNonCritical,
        LimitTypeCritical,
    }
}
