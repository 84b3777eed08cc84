// Stand-in for the third-party docking manager a results view holds: keeps the settings the views give it; layout is done by ResultsView.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace Agilent.SA.Application.Controls {
    public class DockingManager : Component, ISupportInitialize {
        public int AutoHideTabHeight { get; set; }
        public System.Drawing.Font AutoHideTabFont { get; set; }
        public System.Drawing.Font DockTabFont { get; set; }
        public Stream DockLayoutStream { get; set; }
        public bool EnableContextMenu { get; set; }
        public Control HostControl { get; set; }
        public bool ShowCaption { get; set; }
        /// <summary>Keeps the docked windows from being torn off into floating windows.</summary>
        public bool DisallowFloating { get; set; }
        public bool PaintBorders { get; set; }
        public int SplitterWidth { get; set; } = 4;

        private readonly Dictionary<Control, string> _labels = new Dictionary<Control, string>();
        private readonly List<Control> _docked = new List<Control>();
        private bool _dockToFill;

        /// <summary>Whether a control may be docked (kept; every control may be docked here).</summary>
        public void SetEnableDocking(Control control, bool enable) {
        }

        public void SetDockLabel(Control control, string label) {
            if (control != null) _labels[control] = label;
        }

        public string GetDockLabel(Control control) {
            string label;
            return control != null && _labels.TryGetValue(control, out label) ? label : null;
        }

        /// <summary>
        /// Docks the control at the side of the target with the size (width for left and right,
        /// height for top and bottom): a target that is the host, or no docked control, takes it
        /// as its child; else it goes beside the target in the target's parent.
        /// </summary>
        public void DockControl(Control control, Control target, DockingStyle style, int size) {
            if (control == null) return;
            Control parent = target == null || target == HostControl || !_docked.Contains(target) ? target : target.Parent;
            if (parent == null) parent = HostControl;
            if (parent != null && control.Parent != parent) {
                if (control.Parent != null) control.Parent.Controls.Remove(control);
                parent.Controls.Add(control);
            }
            switch (style) {
                case DockingStyle.Left: control.Dock = DockStyle.Left; control.Width = System.Math.Max(1, size); break;
                case DockingStyle.Right: control.Dock = DockStyle.Right; control.Width = System.Math.Max(1, size); break;
                case DockingStyle.Top: control.Dock = DockStyle.Top; control.Height = System.Math.Max(1, size); break;
                case DockingStyle.Bottom: control.Dock = DockStyle.Bottom; control.Height = System.Math.Max(1, size); break;
                default: control.Dock = DockStyle.Fill; break;
            }
            control.Visible = true;
            if (!_docked.Contains(control)) _docked.Add(control);
            if (_dockToFill) FillFirst();
        }

        /// <summary>Sizes a docked control (its height or width is what its docking side keeps).</summary>
        public void SetControlSize(Control control, System.Drawing.Size size) {
            if (control != null) control.Size = size;
        }

        /// <summary>With DockToFill the first docked control fills what the others leave.</summary>
        public bool DockToFill {
            get { return _dockToFill; }
            set { _dockToFill = value; if (value) FillFirst(); }
        }

        public void LockDockPanelsUpdate() {
            if (HostControl != null) HostControl.SuspendLayout();
        }

        public void UnlockDockPanelsUpdate() {
            if (HostControl != null) HostControl.ResumeLayout(true);
        }

        private void FillFirst() {
            Control first = _docked.Find(c => c.Parent != null && c.Visible);
            if (first != null) {
                first.Dock = DockStyle.Fill;
                first.BringToFront();
            }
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
