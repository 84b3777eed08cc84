// Stand-in for the host's DualVerticalResultsView: two windows side by side.
using System.Windows.Forms;
using System.Collections.Generic;

namespace Agilent.SA.Application.Controls {
    /// <summary>Two windows side by side.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DualVerticalResultsView : SplitResultsView {
        protected ResultControl _leftView = new ResultControl();
        protected ResultControl _rightView = new ResultControl();

        public DualVerticalResultsView() : base(2, true) { Proportion = 50; }

        public Control LeftResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control RightResult { get { return GetResult(1); } set { SetResult(1, value); } }
        private Control _left;
        private Control _right;

        /// <summary>The left window's width in pixels (kept as its share of the view's width).</summary>
        public int LeftWidth {
            get { return Width * Proportion / 100; }
            set { if (Width > 0) Proportion = System.Math.Max(1, System.Math.Min(99, value * 100 / Width)); }
        }

        private void Arrange() {
            List<Control> shown = new List<Control>();
            if (_left != null) shown.Add(_left);
            if (_right != null) shown.Add(_right);
            AddLayout("Dual", shown.Count > 1 ? LayoutType.HorizontalMinMax : LayoutType.Single, shown);
            ActiveLayout("Dual", SelectedWindow);
        }
    }
}
