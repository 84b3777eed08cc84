// Stand-in for the draw engine's StateType enum: the symbol state shape a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum StateType {
        None,
        Dot,
        Cross
    }
}
