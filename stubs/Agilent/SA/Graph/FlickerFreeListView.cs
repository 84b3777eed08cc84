// Stand-in for the host's FlickerFreeListView as the graph library names it: the same double-buffered details list view.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FlickerFreeListView : Agilent.SA.Application.Controls.FlickerFreeListView {
        /// <summary>Moves the first row shown a line or a page up or down, or to the first or last page.</summary>
        public void Scroll(Agilent.SA.Measurements.ScrollType how) {
            if (Items.Count == 0) return;
            int top = TopItem != null ? TopItem.Index : 0;
            int page = System.Math.Max(1, ClientSize.Height / System.Math.Max(1, Items[0].Bounds.Height) - 1);
            switch (how) {
                case Agilent.SA.Measurements.ScrollType.ScrollUp: top -= 1; break;
                case Agilent.SA.Measurements.ScrollType.ScrollDown: top += 1; break;
                case Agilent.SA.Measurements.ScrollType.ScrollPrev: top -= page; break;
                case Agilent.SA.Measurements.ScrollType.ScrollNext: top += page; break;
                case Agilent.SA.Measurements.ScrollType.ScrollFirstPage: top = 0; break;
                case Agilent.SA.Measurements.ScrollType.ScrollLastPage: top = Items.Count - 1; break;
            }
            TopItem = Items[System.Math.Max(0, System.Math.Min(Items.Count - 1, top))];
        }
    }
}
