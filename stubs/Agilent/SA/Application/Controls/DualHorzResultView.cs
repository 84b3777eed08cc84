// Stand-in for the host's DualHorzResultView: a results view with two windows stacked top over bottom.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class DualHorzResultView : ResultsView {
        private Control _top;
        private Control _bottom;

        public string ViewName { get; set; }

        public Control TopResult {
            get { return _top; }
            set { _top = value; Arrange(); }
        }

        public Control BottomResult {
            get { return _bottom; }
            set { _bottom = value; Arrange(); }
        }

        /// <summary>Height of the bottom window; the top window takes the rest.</summary>
        public int BottomHeight { get; set; }

        protected void Arrange() {
            List<Control> shown = new List<Control>();
            if (_top != null) shown.Add(_top);
            if (_bottom != null) shown.Add(_bottom);
            AddLayout("Dual", shown.Count > 1 ? LayoutType.Horizontal2 : LayoutType.Single, shown);
            ActiveLayout("Dual", SelectedWindow);
        }
    }
}
