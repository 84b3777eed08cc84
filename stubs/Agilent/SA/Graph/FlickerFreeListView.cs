// Stand-in for the host's FlickerFreeListView as the graph library names it: the same double-buffered details list view.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FlickerFreeListView : Agilent.SA.Application.Controls.FlickerFreeListView {
    }
}
