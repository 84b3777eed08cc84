// Stand-in for the host's DialogBase: a dialog over the screen that the front panel drives while it is
// shown (the knob, the soft keys, Enter, Esc and Return reach its Process methods); plain WinForms here.
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class DialogBase : Form {
        protected readonly IDataDictionary _dataDictionary;
        protected readonly SoftPanel _softPanel;

        public DialogBase() {
        }

        public DialogBase(IDataDictionary dictionary, SoftPanel panel) {
            _dataDictionary = dictionary;
            _softPanel = panel;
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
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
