// Stand-in for the host's BorderType enum: the border a display or its grid is drawn with.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BorderType {
        Etched,
        None,
        Outset,
        Single,
        SolidLine,
        Line,
        NoBorder,
        BorderNone,
        BorderType_NoBorder,
        Flat,
        NONE,
        Normal,
        RECTANGLE,
        Shadow,
        VIRTUAL,
        Full,
        GTC_SIMPLE,
        RAISED,
        Rectangular,
        SingleLine,
        Solid,
        none,
        LeftBottom,
        btNone,
    }
}
