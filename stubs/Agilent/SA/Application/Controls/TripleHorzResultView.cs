// Stand-in for the host's TripleHorzResultView: three windows, one above the other.
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class TripleHorzResultView : SplitResultsView {
        public TripleHorzResultView() : base(3, false) {
            Proportion = 34;
        }

        public Control TopResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control CenterResult { get { return GetResult(1); } set { SetResult(1, value); } }
        public Control BottomResult { get { return GetResult(2); } set { SetResult(2, value); } }
        /// <summary>The bottom window (its result control).</summary>
        protected ResultControl _bottomView { get { return BottomResult as ResultControl; } }
    }
}
