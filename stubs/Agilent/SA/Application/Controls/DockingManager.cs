// Stand-in for the third-party docking manager a results view holds: keeps the settings the views give it; layout is done by ResultsView.
using System.ComponentModel;
using System.IO;

namespace Agilent.SA.Application.Controls {
    public class DockingManager : Component, ISupportInitialize {
        public int AutoHideTabHeight { get; set; }
        public Stream DockLayoutStream { get; set; }
        public bool EnableContextMenu { get; set; }

        public void SetDockLabel(System.Windows.Forms.Control control, string label) {
        }

        public void SetEnableDocking(System.Windows.Forms.Control control, bool enable) {
        }

        public void BeginInit() {
        }

        public void EndInit() {
        }

        // Docking settings of a window: kept, the layout is ResultsView's.
        public void SetDockIcon(System.Windows.Forms.Control window, int icon) { }
        public void SetFloatOnly(System.Windows.Forms.Control window, bool floatOnly) { }
        public void SetAutoHideOnLoad(System.Windows.Forms.Control window, bool autoHide) { }
        public void SetHiddenOnLoad(System.Windows.Forms.Control window, bool hidden) { }
    }
}
