// Stand-in for the host's ExpandedDualHorzResultView: an upper and a lower window in the given proportions, with an additional (sub) window above them that shows when asked.
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.Controls {
    /// <summary>An upper and a lower window, with an additional window that shows when asked.</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ExpandedDualHorzResultView : SplitResultsView {
        protected ResultControl _upperView = new ResultControl();
        protected ResultControl _lowerView = new ResultControl();
        protected ResultControl _subView = new ResultControl();
        private bool _additionalWindowVisible;

        /// <summary>The designer's view: no dictionary, the windows in equal parts.</summary>
        public ExpandedDualHorzResultView() : this(null, 50, 50) {
        }

        public ExpandedDualHorzResultView(IDataDictionary dic, int upperPercent, int lowerPercent) : base(3, false) {
            DataDictionary = dic;
            Proportion = upperPercent * 100 / System.Math.Max(1, upperPercent + lowerPercent);
        }

        public IDataDictionary DataDictionary { get; private set; }

        public Control UpperResult { get { return GetResult(0); } set { SetResult(0, value); } }
        public Control LowerResult { get { return GetResult(1); } set { SetResult(1, value); } }
        public Control SubResult { get { return GetResult(2); } set { SetResult(2, value); } }

        /// <summary>Whether the additional (sub) window shows above the two others.</summary>
        public bool AdditionalWindowVisible {
            get { return _additionalWindowVisible; }
            set { _additionalWindowVisible = value; LayoutSlots(); }
        }

        // The sub window, when shown, takes the top third; the upper and lower windows share the
        // rest in their proportion (the upper one alone fills it when there is no lower one).
        protected override void LayoutSlots() {
            Rectangle r = ClientRectangle;
            Control sub = GetResult(2), upper = GetResult(0), lower = GetResult(1);
            if (sub != null) sub.Visible = _additionalWindowVisible;
            if (sub != null && _additionalWindowVisible) {
                sub.Bounds = new Rectangle(r.X, r.Y, r.Width, r.Height / 3);
                r = new Rectangle(r.X, r.Y + r.Height / 3, r.Width, r.Height - r.Height / 3);
            }
            int first = lower == null ? r.Height : r.Height * Proportion / 100;
            if (upper != null) upper.Bounds = new Rectangle(r.X, r.Y, r.Width, first);
            if (lower != null) lower.Bounds = new Rectangle(r.X, r.Y + first, r.Width, r.Height - first);
        }
    }
}
