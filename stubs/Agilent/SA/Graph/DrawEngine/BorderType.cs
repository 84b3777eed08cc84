// Stand-in for the draw engine's BorderType enum: the border style a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BorderType {
        None,
        Single,
        Raised
    }
}
