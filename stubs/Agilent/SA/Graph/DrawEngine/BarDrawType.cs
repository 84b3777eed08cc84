// Stand-in for the host draw engine's BarDrawType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BarDrawType {
        Auto, Bar, BarDrawType_NoDrawBar, BarNone, BarOnly, COLUMN, Color, DSA_SOLID, FIXED, FixedBar, Histogram, NORMAL, None, Relative, Single, WhenUnlocked, ZERO, ZeroCentered
    }
}
