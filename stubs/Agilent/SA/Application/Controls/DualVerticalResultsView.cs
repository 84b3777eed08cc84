// Stand-in for the host's DualVerticalResultsView: two windows side by side.
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    /// <summary>Two windows side by side.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DualVerticalResultsView : SplitResultsView {
        protected ResultControl _leftView = new ResultControl();
        protected ResultControl _rightView = new ResultControl();

        public DualVerticalResultsView() : base(2, true) { Proportion = 50; }

        public Control LeftResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control RightResult { get { return GetResult(1); } set { SetResult(1, value); } }
    }
}
