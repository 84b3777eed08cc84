// Stand-in for the host's three-button message box: a plain modal form with OK, Cancel and Postpone that keeps the button pressed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class MessageBoxOkCancelPostpone : Form {
        public enum ButtonResult {
            Cancel,
            OK,
            Postpone
        }

        public MessageBoxOkCancelPostpone(string caption, string message) {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 140);
            Controls.Add(new Label { Text = message, Location = new Point(12, 12), Size = new Size(356, 80) });
            Button ok = AddButton("OK", ButtonResult.OK, 114);
            Button cancel = AddButton("Cancel", ButtonResult.Cancel, 200);
            AddButton("Postpone", ButtonResult.Postpone, 286);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The button pressed; Cancel when the box was closed otherwise.</summary>
        public ButtonResult Result { get; private set; } = ButtonResult.Cancel;

        private Button AddButton(string text, ButtonResult result, int x) {
            Button b = new Button { Text = text, Location = new Point(x, 104), Size = new Size(80, 26) };
            b.Click += (s, e) => { Result = result; Close(); };
            Controls.Add(b);
            return b;
        }
    }
}
