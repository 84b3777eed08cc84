// Stand-in for the host's numeric result displays made of text fields (the digital video metrics):
// each public Label or Control field a derived display declares is made here and laid out in a
// flowing grid, so the values the presentation writes into them (Text, ForeColor, Visible) show.
using System;
using System.Drawing;
using System.Linq;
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
                if (!typeof(Control).IsAssignableFrom(f.FieldType))
                    continue;
                Control c = (Control)f.GetValue(this);
                if (c != null) {
                    _fields.Controls.Add(c);
                    continue;
                }
                c = (Control)Activator.CreateInstance(f.FieldType);
                c.Name = f.Name;
                c.ForeColor = MetricsTextColor;
                c.Width = 160;
                c.Height = 18;
                f.SetValue(this, c);
                _fields.Controls.Add(c);
            }
        }

        private int _rows;

        /// <summary>
        /// Lays a line of the display out first, in the order given: its name (a text, or a field
        /// the presentation may rename) and its value fields, the line ending after the last (an
        /// empty mark ends it, as a hidden field's break would not).
        /// </summary>
        protected void Row(object name, params Control[] cells) {
            Control first = name as Control ?? new Label { Text = (string)name, ForeColor = MetricsTextColor, Height = 18 };
            first.Width = 100;
            Control end = new Control { Width = 0, Height = 0, Margin = Padding.Empty };
            foreach (Control c in new[] { first }.Concat(cells).Concat(new[] { end })) {
                if (c != first && c != end) c.Width = 110;
                _fields.Controls.Add(c);
                _fields.Controls.SetChildIndex(c, _rows++);
            }
            _fields.SetFlowBreak(end, true);
        }

        /// <summary>Placed at the origin of a result control that shows nothing else, the display fills it.</summary>
        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);
            if (Parent == null || Dock != DockStyle.None || Location != Point.Empty)
                return;
            foreach (Control other in Parent.Controls)
                if (other != this && other.Visible)
                    return;
            Dock = DockStyle.Fill;
        }

        /// <summary>A result table whose columns carry the given names (the cells are found by them).</summary>
        protected static DataGridView GridOf(params string[] columns) {
            DataGridView grid = new DataGridView { AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false, Width = 640, Height = 200 };
            foreach (string column in columns)
                grid.Columns.Add(column, column.Substring(column.LastIndexOf('.') + 1));
            return grid;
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
