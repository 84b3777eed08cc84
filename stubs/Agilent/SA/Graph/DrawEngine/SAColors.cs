// Stand-in for the host draw engine's analyzer colour table (the project only names it in an alias).
namespace Agilent.SA.Graph.DrawEngine {
    public static class SAColors {
    }
}
