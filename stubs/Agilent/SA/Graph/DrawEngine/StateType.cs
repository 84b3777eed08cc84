// Stand-in for the host draw engine's StateType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum StateType {
        A, All, Box, CIRCLE, Circle, Diamond, FDD_QPSK_CDP, FillCircle, NONE, None, OneByOne, OpenCircle, POINT, Rectangle, SPHERE, SQUARE, Shape, Sized, Square, StateNone, StateType_FilledCircle, Unknown, WideCross
    }
}
