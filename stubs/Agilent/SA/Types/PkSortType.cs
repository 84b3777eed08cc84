// Stand-in for the host's PkSortType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PkSortType {
        PkSortFreq,
        PkSortAmpl,
        PkSortDelta,
        TIME,
        AMPTD,
        X,
        AbsValue,
        Time,
        ABScissa,
        ABS_X,
        AbsoluteMagnitudeYAxis,
    }
}
