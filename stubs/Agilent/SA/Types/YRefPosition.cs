// Stand-in for the host's y reference position: where the reference level sits on the graticule, in divisions from the top.
namespace Agilent.SA.Types {
    public enum YRefPosition {
        MID,
        MIN,
        Top = 0,
        Center = 5,
        Bottom = 10,
        center = 900,
        top = 901,
        Middle = Center,
        UpperEdge = Top,
        TenDiv = Bottom,
        FiveDiv = Center,
        BOTTOM = Bottom,
        CENTER = Center,
        TOP = Top,
        YRefBottom = Bottom,
        YRefCenter = Center,
        YRefTop = Top,
        _0 = Bottom,
        _50 = Center,
        TopGrid = Top,
        CenterGrid = Center,
        BottomGrid = Bottom,
    }
}
