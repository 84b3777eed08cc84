// Stand-in for the VSA LTE library's WPF description editor (a renderer, not rebuilt): keeps the
// description and the focused property path, and tells of changes.
using System.ComponentModel;
using System.Windows.Controls;

namespace Agilent.Vsa.LTE {
    public class LteEditorBase : UserControl, INotifyPropertyChanged {
        private DemodLTE _description;
        private string _focus = string.Empty, _lastFocus = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        public event FocusChangedEventHandler FocusChanged;
        public event OkCancelEventHandler OkCancel;

        public bool IsRunningInGlacier { get; set; }

        public DemodLTE Description {
            get { return _description; }
            set { _description = value; Changed("Description"); }
        }

        /// <summary>The property path that has the focus.</summary>
        public string DebugFocus { get { return _focus; } }

        public void SetInitialFocus() { SetFocus(_description, string.Empty); }

        public void SetFocus(object context, string path) {
            _lastFocus = _focus;
            _focus = path ?? string.Empty;
            FocusChanged?.Invoke(context, _focus);
        }

        /// <summary>Back to the focus held before the last change.</summary>
        public void RestoreFocus() { SetFocus(_description, _lastFocus); }

        protected void Changed(string property) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        protected void Close(bool cancel) { OkCancel?.Invoke(this, cancel); }
    }
}
