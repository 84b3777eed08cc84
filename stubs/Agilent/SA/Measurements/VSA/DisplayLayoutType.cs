// Stand-in for the host's VSA display layout enum: how many trace windows show and how they stand.
namespace Agilent.SA.Measurements.VSA {
    public enum DisplayLayoutType {
        Single,
        DualHorizontal,
        DualVertical,
        TripleHorizontal,
        QuadHorizontal,
        QuadVertical,
        OneWnd = Single,
        OneWndTwoTrc = DualHorizontal,
        TwoWndOneTrcTwoWndTwoTrc = TripleHorizontal,
        FourWnd = QuadHorizontal,
        AllTrc = QuadVertical,
        SingleView = Single,
        DoubleStackedView = DualHorizontal,
        TripleStackedView = TripleHorizontal,
        Quad2x2View = QuadHorizontal,
        Grid2x3View = QuadVertical + 1,
        Grid3x2View,
        Twinview = DualVertical,
        Triview = TripleHorizontal,
        Quadview = QuadHorizontal,
        Unkonwn = -1,
        Layout1x1 = Single,
    }
}
