// Stand-in for the host's DualVerticalResultsView: a results view with two windows side by side.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class DualVerticalResultsView : ResultsView {
        private Control _left;
        private Control _right;

        public string ViewName { get; set; }

        public Control LeftResult {
            get { return _left; }
            set { _left = value; Arrange(); }
        }

        public Control RightResult {
            get { return _right; }
            set { _right = value; Arrange(); }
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
