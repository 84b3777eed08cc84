// Stand-in for the host draw engine's NumberType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum NumberType {
        NUMBER_INT,
        Auto,
        Sci,
        Custom,
        HORZ,
        std,
        DatObjFormat,
        None = 900,
        RealDisplay = 901,
        Format3Digits = 902,
        SciNotation = 903,
        ValueType = 904,
        Time,
        Float,
        Frequency,
        OnOff,
        SgBest,
        frequency,
        NumberType_Numeric,
        AutoRange,
        Double,
        Decimal,
        Display,
    }
}
