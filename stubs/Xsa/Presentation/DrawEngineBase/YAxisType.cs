// Stand-in for the host draw engine's YAxisType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum YAxisType {
        YAT_DIFF,
        AutoYAxis,
        off,
        Log,
        Scale,
        NONE,
        manual,
        Manual = 900,
        Minimum_Maximum = 901,
        Offset = 902,
        SameAsWindow = 903,
        ScaleLines = 904,
        Standard = 905,
        Border,
        System,
        Absolute,
        Both,
        Magnitude,
        Normal,
        RefValue,
        Value,
        linear,
        Default,
        Linear,
    }
}
