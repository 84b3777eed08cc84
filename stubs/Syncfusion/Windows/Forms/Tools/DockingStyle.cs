// Stand-in for the third-party docking library's DockingStyle: which side of its target a control docks to.
namespace Syncfusion.Windows.Forms.Tools {
    public enum DockingStyle {
        Top,
        Bottom,
        Left,
        Right,
        Fill,
        Tabbed,
    }
}
