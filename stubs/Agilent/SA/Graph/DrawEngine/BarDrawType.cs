// Stand-in for the host's BarDrawType enum: how bars are filled.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BarDrawType {
        BrightLine,
        Normal,
        Primary,
        SingleBar,
        Solid,
        SolidFill,
        NoBar,
    }
}
