// Stand-in for the host's common table editor view: the advanced table editor view a measurement's limit or
// correction table editor derives from.

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class CommonTableEditorView : AdvancedTableEditorView {
        public CommonTableEditorView(IMeasurement meas) : base(meas) {
        }
    }
}
