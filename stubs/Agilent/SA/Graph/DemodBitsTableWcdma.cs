// Stand-in for the host's demodulated bits table control: a title line with its dirty marker, a header
// text box (channel, slot, symbol rate) and the bits text box below it, all on the table's background.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    public class DemodBitsTableWcdma : MetricsDisplayBase {
        public DemodBitsTableWcdma() {
            RichTextBoxData = new FlickerFreeRichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BorderStyle = BorderStyle.None, Font = new Font(FontFamily.GenericMonospace, 9f) };
            RichTextBoxHeader = new FlickerFreeRichTextBox { Dock = DockStyle.Top, Height = 40, ReadOnly = true, BorderStyle = BorderStyle.None };
            LabelTitle = new Label { Dock = DockStyle.Top, Height = 18, Text = "Demod Bits" };
            DirtyMarkerLabel = new Label { Dock = DockStyle.Right, Width = 14, Text = "*" };
            DirtyMarker = DirtyMarkerLabel;
            LabelTitle.Controls.Add(DirtyMarkerLabel);
            Controls.Add(RichTextBoxData);
            Controls.Add(RichTextBoxHeader);
            Controls.Add(LabelTitle);
            OnBackColorChanged(System.EventArgs.Empty);
        }

        // The title and the text boxes take the table's background, their text the colour that reads on it.
        protected override void OnBackColorChanged(System.EventArgs e) {
            base.OnBackColorChanged(e);
            Color text = BackColor.GetBrightness() < 0.5f ? Color.White : Color.Black;
            foreach (Control c in new Control[] { LabelTitle, RichTextBoxHeader, RichTextBoxData }) {
                if (c == null) continue;
                c.BackColor = BackColor;
                c.ForeColor = text;
            }
        }

        public Label LabelTitle { get; private set; }
        /// <summary>Shown while the results do not match the settings any more.</summary>
        public Control DirtyMarker { get; private set; }
        public Label DirtyMarkerLabel { get; private set; }
        public FlickerFreeRichTextBox RichTextBoxHeader { get; private set; }
        public FlickerFreeRichTextBox RichTextBoxData { get; private set; }
    }
}
