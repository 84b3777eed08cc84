// Stand-in for the host's advanced table editor view: the table editor view of a measurement's settings.

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class AdvancedTableEditorView : CommonTableEditorView {
        public AdvancedTableEditorView(IMeasurement meas) : base(meas) {
        }
    }
}
