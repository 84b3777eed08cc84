// Stand-in for the host's DualHorzResultView: two windows, one above the other.
using System.Windows.Forms;
using System.Collections.Generic;

namespace Agilent.SA.Application.Controls {
    /// <summary>Two windows, one above the other.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DualHorzResultView : SplitResultsView {
        protected ResultControl _topView = new ResultControl();
        protected ResultControl _bottomView = new ResultControl();

        public DualHorzResultView() : base(2, false) { }

        public Control TopResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control BottomResult { get { return GetResult(1); } set { SetResult(1, value); } }
        /// <summary>Whether the bottom window is shown.</summary>
        public bool BottomVisible { get { return BottomResult != null && BottomResult.Visible; } set { if (BottomResult != null) BottomResult.Visible = value; } }
        public int TopHeight { get { return TopResult == null ? 0 : TopResult.Height; } set { if (TopResult != null) TopResult.Height = value; } }
        public int BottomHeight { get { return BottomResult == null ? 0 : BottomResult.Height; } set { if (BottomResult != null) BottomResult.Height = value; } }
        private Control _top;
        private Control _bottom;

        protected void Arrange() {
            List<Control> shown = new List<Control>();
            if (_top != null) shown.Add(_top);
            if (_bottom != null) shown.Add(_bottom);
            AddLayout("Dual", shown.Count > 1 ? LayoutType.Horizontal2 : LayoutType.Single, shown);
            ActiveLayout("Dual", SelectedWindow);
        }
    }
}
