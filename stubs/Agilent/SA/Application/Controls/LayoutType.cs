// Stand-in for the host's LayoutType: how a results view arranges its result controls.
namespace Agilent.SA.Application.Controls {
    public enum LayoutType {
        // one control filling the view
        Single,
        // controls stacked top to bottom, heights from their DesiredSize
        Horizontal2,
        // controls side by side, widths from their DesiredSize
        HorizontalMinMax,
        Dual,
        SingleResult,
        HorizontalTable,
        Quad,
        FmtView,
        Default = Horizontal2,
        MaxTwoControl = Horizontal2,
        Split,
    }
}
