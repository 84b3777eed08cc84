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
            Unsplit(control);
            bool split = target != null && target != HostControl && _docked.Contains(target) && target.Parent != null
                && (style == DockingStyle.Left || style == DockingStyle.Right || style == DockingStyle.Top || style == DockingStyle.Bottom);
            Control parent = split ? SplitOf(target) : target == null || target == HostControl || !_docked.Contains(target) ? target : target.Parent;
            if (parent == null) parent = HostControl;
            if (parent != null && control.Parent != parent) {
                if (control.Parent != null) control.Parent.Controls.Remove(control);
                parent.Controls.Add(control);
            }
            // Beside its target: inside the ones docked there before it, the target filling what they leave.
            if (split) parent.Controls.SetChildIndex(control, 1);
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
            Control first = _docked.Find(c => c.Parent != null && c.Visible && (!_splitPanels.Contains(c.Parent) || _splits.ContainsKey(c)));
            if (first != null) {
                if (_splits.ContainsKey(first)) first = _splits[first];
                first.Dock = DockStyle.Fill;
                first.BringToFront();
            }
        }

        // A docked control that another is docked beside (left, right, top or bottom) gives its place to a panel that
        // holds both: the one beside takes its side of the control's area, the control fills the rest.
        private readonly Dictionary<Control, Panel> _splits = new Dictionary<Control, Panel>();
        private readonly HashSet<Control> _splitPanels = new HashSet<Control>();

        private Panel SplitOf(Control target) {
            Panel panel;
            if (!_splits.TryGetValue(target, out panel)) {
                Control parent = target.Parent;
                int at = parent.Controls.GetChildIndex(target);
                panel = new Panel { Dock = target.Dock, Size = target.Size };
                parent.Controls.Remove(target);
                parent.Controls.Add(panel);
                parent.Controls.SetChildIndex(panel, at);
                panel.Controls.Add(target);
                target.Dock = DockStyle.Fill;
                _splits[target] = panel;
                _splitPanels.Add(panel);
                target.VisibleChanged += (s, e) => { Panel p; if (!target.Visible && _splits.TryGetValue(target, out p)) p.Visible = false; };
            }
            panel.Visible = true;
            return panel;
        }

        // A control docked anew takes its place back from its panel; the ones beside it stay where the panel was.
        private void Unsplit(Control control) {
            Panel panel;
            if (!_splits.TryGetValue(control, out panel))
                return;
            _splits.Remove(control);
            _splitPanels.Remove(panel);
            Control parent = panel.Parent;
            if (parent != null) {
                int at = parent.Controls.GetChildIndex(panel);
                control.Dock = panel.Dock;
                control.Size = panel.Size;
                Control[] held = new Control[panel.Controls.Count];
                panel.Controls.CopyTo(held, 0);
                for (int i = held.Length - 1; i >= 0; i--) {
                    panel.Controls.Remove(held[i]);
                    parent.Controls.Add(held[i]);
                    parent.Controls.SetChildIndex(held[i], at);
                }
                parent.Controls.Remove(panel);
            }
            panel.Dispose();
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
