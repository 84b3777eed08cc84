// Stand-in for the host draw engine's BarDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum BarDrawType {
        LINE_BAR,
        BarNone,
        Blob,
        Original,
        Outline,
        NORMAL,
        off,
        BarNormal = 900,
        BarSameColor = 901,
        Lines = 902,
        LocationOverlay = 903,
        SinglePoint = 904,
        AllBarPositive,
        Foreground,
        LineBar,
        None,
        RangeRight,
        percentage,
        Normal,
        Uniform,
        BarType_Normal,
        Histogram,
        BarOnly,
        Wide,
    }
}
