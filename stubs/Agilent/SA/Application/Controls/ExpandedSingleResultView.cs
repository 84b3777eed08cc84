// Stand-in for the host's ExpandedSingleResultView: one main window, with a sub window that opens when expanded.
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    /// <summary>One main window, with a sub window that opens when expanded.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ExpandedSingleResultView : SplitResultsView {
        protected ResultControl _mainView = new ResultControl();
        protected ResultControl _subView = new ResultControl();

        public ExpandedSingleResultView() : base(2, false) { Proportion = 100; }

        public Control MainResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control SubResult { get { return GetResult(1); } set { SetResult(1, value); } }

        /// <summary>Whether the sub window is shown beside the main one.</summary>
        public bool AdditionalWindowEnable {
            get { return SubResult != null && SubResult.Visible; }
            set { if (SubResult != null) { SubResult.Visible = value; Proportion = value ? 60 : 100; LayoutSlots(); } }
        }
    }
}
