// Stand-in for the host's AlphaEditorPanel: the text editor panel for a string setting or one row of a list setting (the host's keyboard is not rebuilt).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class AlphaEditorPanel : SoftPanel {
        public AlphaEditorPanel(IMeasurementViewContainer view, IListParameter list, int row, int maxChars) {
            Title = "Alpha Editor";
            if (list == null)
                return;
            // The row's text is edited as the active function; a text entered goes into the row.
            ParameterList rows = list.Value;
            StringParameter text = new StringParameter("Alpha Editor", row >= 0 && row < rows.Count ? System.Convert.ToString(rows[row]) : string.Empty);
            text.AfterValueChanged += (s, e) => {
                ParameterList values = list.Value;
                while (values.Count <= row) values.Add(string.Empty);
                values[row] = text.Value;
                list.Value = values;
            };
            Edit(view, text);
        }

        /// <summary>The editor for a text setting: a text entered becomes its value.</summary>
        public AlphaEditorPanel(IMeasurementViewContainer view, IStringParameter text)
            : this(view, null, 0, 0) {
            Edit(view, text);
        }

        private void Edit(IMeasurementViewContainer view, IStringParameter text) {
            ShowEditBox(text.Value);
            // Shown, the panel makes the text the panel manager's active function.
            ActiveContext += (s, e) => { if (ParentControl is SoftPanelContainer container) container.ActiveFunction.SelectedObject = text; };
        }

        /// <summary>The editor of one row of a list setting, of any length.</summary>
        public AlphaEditorPanel(IMeasurementViewContainer view, IListParameter list, int row)
            : this(view, list, row, 0) {
        }

        /// <summary>The editor for a text the caller reads back when it is done.</summary>
        public AlphaEditorPanel(IMeasurementViewContainer view)
            : this(view, null, 0, 0) {
        }

        /// <summary>The text box being edited.</summary>
        public AlphaEditor AlphaEditor { get; } = new AlphaEditor();

        /// <summary>Raised with the text (a StringEventArgs) when the user is done; CancelEvent when they cancel.</summary>
        public event System.EventHandler DoneEvent;
        public event System.EventHandler CancelEvent;

        /// <summary>Starts editing text.</summary>
        public void ShowEditBox(string text) {
            AlphaEditor.Text = text ?? string.Empty;
        }

        /// <summary>Ends the edit with the text typed (Done), or drops it (Cancel).</summary>
        public void Done() {
            DoneEvent?.Invoke(this, new StringEventArgs(AlphaEditor.Text));
        }

        public void Cancel() {
            CancelEvent?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
