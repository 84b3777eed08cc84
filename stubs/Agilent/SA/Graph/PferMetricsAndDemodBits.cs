// Stand-in for the host's GMSK phase and frequency error data bits view: the result metrics, the detected
// training sequence code and the demodulated bits, one text box a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PferMetricsAndDemodBits : PferResultMetrics {
        public const int DemodBitsLines = 8;
        private int _tsc;

        public PferMetricsAndDemodBits() {
            DemodBitsRichTextBox = new RichTextBox[DemodBitsLines];
            for (int i = 0; i < DemodBitsLines; i++) {
                DemodBitsRichTextBox[i] = new RichTextBox { ReadOnly = true, BorderStyle = BorderStyle.None, Multiline = false, Dock = DockStyle.Bottom, Height = 18 };
                Controls.Add(DemodBitsRichTextBox[i]);
            }
        }

        public RichTextBox[] DemodBitsRichTextBox { get; private set; }

        public int TscValue { get { return _tsc; } set { _tsc = value; SetLine("TSC (auto detected)", value); } }
    }
}
