// Stand-in for the host's numeric result displays made of text fields (the digital video metrics):
// each public Label or Control field a derived display declares is made here and laid out in a
// flowing grid, so the values the presentation writes into them (Text, ForeColor, Visible) show.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FieldMetricsDisplay : MetricsDisplayBase {
        private readonly FlowLayoutPanel _fields = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public FieldMetricsDisplay() {
            BackColor = Color.Black;
            _fields.BackColor = Color.Black;
            Controls.Add(_fields);
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (!typeof(Control).IsAssignableFrom(f.FieldType) || f.GetValue(this) != null)
                    continue;
                Control c = (Control)Activator.CreateInstance(f.FieldType);
                c.Name = f.Name;
                c.ForeColor = MetricsTextColor;
                c.Width = 160;
                c.Height = 18;
                f.SetValue(this, c);
                _fields.Controls.Add(c);
            }
        }

        /// <summary>Shows the display's results again.</summary>
        public virtual void DrawResults() {
            Invalidate(true);
        }

        public virtual void ControlActivate() {
            Visible = true;
        }

        public virtual void ControlInactivate() {
        }
    }
}
