// Stand-in for the host's demodulated bits table control: a title line with its dirty marker, a header
// text box (channel, slot, symbol rate) and the bits text box below it; the text boxes take the table's background
// (white text on it) until a theme sets their own.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    public class DemodBitsTableWcdma : MetricsDisplayBase {
        public DemodBitsTableWcdma() {
            RichTextBoxData = new FlickerFreeRichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BorderStyle = BorderStyle.None, Font = new Font(FontFamily.GenericMonospace, 9f), ForeColor = Color.White };
            RichTextBoxHeader = new FlickerFreeRichTextBox { Dock = DockStyle.Top, Height = 40, ReadOnly = true, BorderStyle = BorderStyle.None, ForeColor = Color.White };
            LabelTitle = new Label { Dock = DockStyle.Top, Height = 18, Text = "Demod Bits" };
            DirtyMarkerLabel = new Label { Dock = DockStyle.Right, Width = 14, Text = "*" };
            DirtyMarker = DirtyMarkerLabel;
            LabelTitle.Controls.Add(DirtyMarkerLabel);
            Controls.Add(RichTextBoxData);
            Controls.Add(RichTextBoxHeader);
            Controls.Add(LabelTitle);
        }

        protected override void OnBackColorChanged(System.EventArgs e) {
            base.OnBackColorChanged(e);
            RichTextBoxData.BackColor = RichTextBoxHeader.BackColor = BackColor;
        }

        public Label LabelTitle { get; private set; }
        /// <summary>Shown while the results do not match the settings any more.</summary>
        public Control DirtyMarker { get; private set; }
        public Label DirtyMarkerLabel { get; private set; }
        public FlickerFreeRichTextBox RichTextBoxHeader { get; private set; }
        public FlickerFreeRichTextBox RichTextBoxData { get; private set; }
    }
}
