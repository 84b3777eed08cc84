// Stand-in for the draw engine's DrawLimitType enum: the which points are drawn a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum DrawLimitType {
        All,
        Visible
    }
}
