// Stand-in for the host's DialogBase: a dialog over the screen that the front panel drives while it is
// shown (the knob, the soft keys, Enter, Esc and Return reach its Process methods); plain WinForms here.
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class DialogBase : Form {
        protected readonly IDataDictionary _dictionary;
        protected readonly SoftPanel _softPanel;
        /// <summary>The form that holds the panel the dialog was opened from.</summary>
        protected readonly Form _parentForm;

        public DialogBase() {
        }

        public DialogBase(IDataDictionary dictionary, SoftPanel panel) {
            _dictionary = dictionary;
            _softPanel = panel;
            _parentForm = panel == null ? null : panel.FindForm();
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
        }

        /// <summary>The dialog shown over the screen, which the front panel's soft keys drive; null when none is.</summary>
        private static DialogBase s_shown;

        protected override void OnVisibleChanged(System.EventArgs e) {
            base.OnVisibleChanged(e);
            if (Visible) s_shown = this;
            else if (s_shown == this) s_shown = null;
        }

        protected override void OnShown(System.EventArgs e) {
            base.OnShown(e);
            s_shown = this;
        }

        protected override void OnFormClosed(FormClosedEventArgs e) {
            if (s_shown == this) s_shown = null;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// While a dialog opened from a soft panel is shown, a key of the panel shown reaches the dialog by its place
        /// (first key: SoftKey_Position_1, ...) instead of acting itself; true when the key went to the dialog.
        /// </summary>
        internal static bool RouteSoftKey(ISoftKeyInfo key) {
            DialogBase dialog = s_shown;
            if (dialog == null || dialog.IsDisposed || dialog._softPanel == null || dialog._softPanel.CurrentSoftPanelInfo == null)
                return false;
            int index = dialog._softPanel.CurrentSoftPanelInfo.VisibleKeys.IndexOf(key);
            SoftKeyPosition position;
            if (index < 0 || !System.Enum.TryParse("SoftKey_Position_" + (index + 1), out position))
                return false;
            dialog.ProcessSoftKeys(position);
            return true;
        }

        /// <summary>The knob turned by the given count of ticks.</summary>
        protected virtual void ProcessRpg(int rpgCount) {
        }

        protected virtual void ProcessSoftKeys(SoftKeyPosition position) {
        }

        protected virtual void ProcessEnterKey() {
        }

        protected virtual void ProcessEscapeKey() {
            Hide();
        }

        protected virtual void ProcessReturnKey() {
            Hide();
        }

        /// <summary>Enter, Esc and the arrow keys of the keyboard stand for the front panel's.</summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            switch (e.KeyCode) {
                case Keys.Enter: ProcessEnterKey(); break;
                case Keys.Escape: ProcessEscapeKey(); break;
                case Keys.Up: ProcessRpg(1); break;
                case Keys.Down: ProcessRpg(-1); break;
            }
        }
    }
}
