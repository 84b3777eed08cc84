// Stand-in for the host's LayoutType: how a results view arranges its result controls.
namespace Agilent.SA.Application.Controls {
    public enum LayoutType {
        Single,
        Horizontal2,
        HorizontalMinMax,
        OneLeftFullRight,
        OneTopTwoBottom,
        Vertical2,
        Vertical3,
        Default = Horizontal2,
        MaxTwoControl = Horizontal2,
        Dual,
        SingleResult,
        HorizontalTable,
        Quad,
        FmtView,
        Layout1AX,
        Layout3A,
        Split,
        HorizontalSplitter,
    }
}
