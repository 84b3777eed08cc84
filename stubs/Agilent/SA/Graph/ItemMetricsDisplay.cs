// Stand-in for the host's metrics windows made of result items: each item (a name and its value text) drawn one under the other,
// and the fail marks beside them while shown.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ItemMetricsDisplay : MetricsDisplayBase {
        private readonly List<TextDisplay> _items = new List<TextDisplay>();
        private readonly List<SimpleTextDisplay> _fails = new List<SimpleTextDisplay>();

        /// <summary>The x of the value column.</summary>
        public int XLocationNormalResult { get; set; } = 200;

        /// <summary>The items shown, in order.</summary>
        public IEnumerable<TextDisplay> Items { get { return _items; } }

        protected TextDisplay Item(string name, string unit) {
            TextDisplay item = new TextDisplay(name, unit) { X = XLocationNormalResult, UseExternalFormat = true, FormatedString = "---" };
            _items.Add(item);
            return item;
        }

        protected SimpleTextDisplay Fail() {
            SimpleTextDisplay mark = new SimpleTextDisplay("F") { Visible = false };
            _fails.Add(mark);
            return mark;
        }

        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.Clear(MetricsBackColor);
            float y = 4;
            using (Brush brush = new SolidBrush(MetricsTextColor))
            using (Brush red = new SolidBrush(MetricsRedColor)) {
                for (int i = 0; i < _items.Count; i++) {
                    if (!_items[i].Visible) continue;
                    e.Graphics.DrawString(_items[i].Name, Font, brush, 4, y);
                    e.Graphics.DrawString(_items[i].FormatedString, Font, brush, _items[i].X, y);
                    y += Font.Height + 2;
                }
                float x = Width - 16;
                foreach (SimpleTextDisplay mark in _fails)
                    if (mark.Visible) { e.Graphics.DrawString(mark.Name, Font, red, x, 4); x -= 12; }
                if (DirtyMarker.Visible) e.Graphics.DrawString(DirtyMarker.Text, Font, brush, 4, Height - Font.Height - 4);
            }
        }
    }
}
