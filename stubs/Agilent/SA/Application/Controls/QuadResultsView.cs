// Stand-in for the host's QuadResultsView: four windows, two by two.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    /// <summary>Four windows, two by two.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class QuadResultsView : SplitResultsView {
        public QuadResultsView() : base(4, false) { }

        public Control TopLeftResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control TopRightResult { get { return GetResult(1); } set { SetResult(1, value); } }
        public Control BottomLeftResult { get { return GetResult(2); } set { SetResult(2, value); } }
        public Control BottomRightResult { get { return GetResult(3); } set { SetResult(3, value); } }
        /// <summary>The same four panes, by the names other views use.</summary>
        public Control LeftTopResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control RightTopResult { get { return GetResult(1); } set { SetResult(1, value); } }
        public Control LeftBottomResult { get { return GetResult(2); } set { SetResult(2, value); } }
        public Control RightBottomResult { get { return GetResult(3); } set { SetResult(3, value); } }

        protected override void LayoutSlots() {
            Rectangle r = ClientRectangle;
            for (int i = 0; i < 4; i++) {
                Control c = GetResult(i);
                if (c != null) c.Bounds = new Rectangle(r.X + (i % 2) * r.Width / 2, r.Y + (i / 2) * r.Height / 2, r.Width / 2, r.Height / 2);
            }
        }
    }
}
