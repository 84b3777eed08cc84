// Stand-in for the host's DualVertHorzResultView: two windows side by side above a third across the bottom.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    /// <summary>Two windows side by side above a third across the bottom.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DualVertHorzResultView : SplitResultsView {
        protected ResultControl _leftView = new ResultControl();
        protected ResultControl _rightView = new ResultControl();
        protected ResultControl _bottomView = new ResultControl();

        public DualVertHorzResultView() : base(3, false) { }

        public Control LeftResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control RightResult { get { return GetResult(1); } set { SetResult(1, value); } }
        public Control BottomResult { get { return GetResult(2); } set { SetResult(2, value); } }

        protected override void LayoutSlots() {
            Rectangle r = ClientRectangle;
            int top = r.Height * Math.Max(1, Math.Min(99, Proportion)) / 100;
            if (LeftResult != null) LeftResult.Bounds = new Rectangle(r.X, r.Y, r.Width / 2, top);
            if (RightResult != null) RightResult.Bounds = new Rectangle(r.X + r.Width / 2, r.Y, r.Width - r.Width / 2, top);
            if (BottomResult != null) BottomResult.Bounds = new Rectangle(r.X, r.Y + top, r.Width, r.Height - top);
        }
    }
}
