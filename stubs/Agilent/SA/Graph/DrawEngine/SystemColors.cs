// Stand-in for the host draw engine's system colour table (the project only names it in an alias).
namespace Agilent.SA.Graph.DrawEngine {
    public static class SystemColors {
    }
}
