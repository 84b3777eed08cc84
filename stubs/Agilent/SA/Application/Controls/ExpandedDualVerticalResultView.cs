// Stand-in for the host's ExpandedDualVerticalResultView: a left and a right window side by side, with an additional (bottom) window under them that shows when enabled.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    /// <summary>A left and a right window, with an additional bottom window that shows when enabled.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ExpandedDualVerticalResultView : SplitResultsView {
        private bool _additionalWindowEnable;

        public ExpandedDualVerticalResultView() : base(3, true) {
            Proportion = 50;
        }

        public Control LeftResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control RightResult { get { return GetResult(1); } set { SetResult(1, value); } }
        public Control BottomResult { get { return GetResult(2); } set { SetResult(2, value); } }

        /// <summary>Whether the additional (bottom) window shows under the two others.</summary>
        public bool AdditionalWindowEnable {
            get { return _additionalWindowEnable; }
            set { _additionalWindowEnable = value; LayoutSlots(); }
        }

        // The bottom window, when shown, takes the lower half; the left and right windows share the
        // rest in their proportion.
        protected override void LayoutSlots() {
            Rectangle r = ClientRectangle;
            Control left = GetResult(0), right = GetResult(1), bottom = GetResult(2);
            if (bottom != null) bottom.Visible = _additionalWindowEnable;
            if (bottom != null && _additionalWindowEnable) {
                bottom.Bounds = new Rectangle(r.X, r.Y + r.Height / 2, r.Width, r.Height - r.Height / 2);
                r = new Rectangle(r.X, r.Y, r.Width, r.Height / 2);
            }
            int first = right == null ? r.Width : r.Width * Proportion / 100;
            if (left != null) left.Bounds = new Rectangle(r.X, r.Y, first, r.Height);
            if (right != null) right.Bounds = new Rectangle(r.X + first, r.Y, r.Width - first, r.Height);
        }
    }
}
