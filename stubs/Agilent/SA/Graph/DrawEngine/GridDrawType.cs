// Stand-in for the host draw engine's GridDrawType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GridDrawType {
        Both, DASH, Dot, GridDrawType_Solid, GridYLine, HLin, HORI_LINE, LINE, Line, Linear, Lines, Major, Marker, None, SLID, SOLID, Solid
    }
}
