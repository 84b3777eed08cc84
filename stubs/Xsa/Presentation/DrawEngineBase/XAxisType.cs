// Stand-in for the host draw engine's XAxisType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum XAxisType {
        XAT_DIFF,
        AutoXAxis,
        off,
        Center,
        Scale,
        NONE,
        manual,
        Autoscale = 900,
        Minimum_Maximum = 901,
        Offset = 902,
        OneLine = 903,
        ScaleLines = 904,
        Standard = 905,
        Border,
        Manual,
        System,
        Absolute,
        Both,
        CenterSpan,
        Normal,
        Value,
        linear,
        Default,
        Linear,
    }
}
