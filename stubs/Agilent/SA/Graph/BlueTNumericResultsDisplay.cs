// Stand-in for what the host graph library's Bluetooth numeric results (basic rate and LE, EDR) share: text fields laid out by FieldMetricsDisplay,
// the packet's type, length and payload, then a named line a result: its maximum, minimum and average (the order the presentation fills them), the limits where the view has them, the fail marks.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTNumericResultsDisplay : FieldMetricsDisplay {
        /// <summary>The packet's type, length and payload, and the values' headings, the first lines of each view.</summary>
        protected void PacketLines(Label type, Label length, Label payload) {
            // One line where the cells are wide (the dual and numeric views), three in the quad view's narrow quarter.
            if (CellWidth >= 110) {
                Row("Packet Type", type, Texts(MetricsTextColor, "Packet Length")[0], length, Texts(MetricsTextColor, "Payload")[0], payload);
            } else {
                Row("Packet Type", type);
                Row("Packet Length", length);
                Row("Payload", payload);
            }
            Line("", Texts(MetricsTextColor, "Maximum", "Minimum", "Average"));
        }

        /// <summary>
        /// Placed in its result control, the display fills it (the presentation shows one of its six displays at a time),
        /// each line as high as its text, so that the dual view's lower pane holds every line.
        /// </summary>
        protected override void OnParentChanged(System.EventArgs e) {
            base.OnParentChanged(e);
            if (Parent == null) return;
            Dock = DockStyle.Fill;
            foreach (Control line in Controls[0].Controls)
                if (line.Height > 0) {
                    line.Height = Font.Height + 2;
                    line.Margin = new Padding(line.Margin.Left, 0, line.Margin.Right, 0);
                }
        }

        /// <summary>The width of a value's cell (narrower in the quad view).</summary>
        protected virtual int CellWidth {
            get { return 110; }
        }

        // A line: its name, its value cells, its limits (the limits' heading on the headings' line), then its fail marks.
        private void Line(object name, Control[] values, string result = null, params Label[] fails) {
            Row(name, values.Concat(LimitsOf(result)).Concat(fails).ToArray());
            foreach (Control value in values)
                value.Width = CellWidth;
        }

        /// <summary>The limit cells of a result (lower, then upper), or the limits' heading for none: none in the views without limits.</summary>
        protected virtual Control[] LimitsOf(string result) {
            return new Control[0];
        }

        /// <summary>A result's line: its name, its values, its limits, then its fail marks, hidden until the presentation shows one.</summary>
        protected void Result(object name, string result, Label max, Label min, Label avg, params Label[] fails) {
            Line(name, new Control[] { max, min, avg }, result, fails);
            Fails(fails);
        }

        /// <summary>Fail marks: a short red "Fail", hidden until the presentation shows it.</summary>
        protected static void Fails(params Label[] fails) {
            foreach (Label fail in fails) {
                fail.Text = "Fail";
                fail.ForeColor = Color.Red;
                fail.Width = 40;
                fail.Visible = false;
            }
        }

        /// <summary>Labels holding the given texts (column headings, blank cells).</summary>
        protected static Control[] Texts(Color color, params string[] texts) {
            return texts.Select(t => (Control)new Label { Text = t, ForeColor = color, Height = 18 }).ToArray();
        }
    }
}
