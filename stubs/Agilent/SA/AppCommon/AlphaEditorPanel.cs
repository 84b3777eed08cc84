// Stand-in for the host's AlphaEditorPanel: the text editor panel for a string setting or one row of a list setting (the host's keyboard is not rebuilt).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class AlphaEditorPanel : SoftPanel {
        public AlphaEditorPanel(IMeasurementViewContainer view, IListParameter list, int row, int maxChars) {
            Title = "Alpha Editor";
        }

        /// <summary>The editor for a text the caller reads back when it is done.</summary>
        public AlphaEditorPanel(IMeasurementViewContainer view)
            : this(view, null, 0, 0) {
        }
    }
}
