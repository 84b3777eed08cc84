// Stand-in for the host's EDGE EVM demodulated bits view: the metrics (averages and maxima), and the bits, one text box a line with its first symbol's number left of it.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class MetricsAndDemodBitsEdgeEvoEvm : ItemMetricsDisplay {
        public MetricsAndDemodBitsEdgeEvoEvm() {
            ValueEvmRmsAvg = Item("EVM RMS", "%");
            ValueEvmRmsMax = Item("EVM RMS max", "%");
            ValueEvmPeakAvg = Item("EVM Peak", "%");
            ValueEvmPeakMax = Item("EVM Peak max", "%");
            ValuePeakEvmSymbolLocation = Item("Peak EVM", "");
            Value95PercentEvm = Item("95th pct EVM", "%");
            ValueMagErrorAvg = Item("Mag Error", "%");
            ValueMagErrorMax = Item("Mag Error max", "%");
            ValuePhaseErrorAvg = Item("Phase Error", "deg");
            ValuePhaseErrorMax = Item("Phase Error max", "deg");
            ValuePhaseErrorPeakAvg = Item("Phase Error Peak", "deg");
            ValuePhaseErrorPeakMax = Item("Phase Error Peak max", "deg");
            ValuePeakPhaseErrorSymbolLocation = Item("Peak Phase Error", "");
            ValueFreqErrorAvg = Item("Freq Error", "Hz");
            ValueFreqErrorMax = Item("Freq Error max", "Hz");
            ValueIqOriginOffsetAvg = Item("IQ Origin Offset", "dB");
            ValueIqOriginOffsetMax = Item("IQ Origin Offset max", "dB");
            ValueAmplitudeDroop = Item("Amplitude Droop", "dB");
            ValueModScheme = Item("Modulation", "");
            ValueTsc = Item("TSC", "");
            ValueT0OffsetSec = Item("T0 Offset", "");
            ValueT0OffsetSymb = Item("T0 Offset (symb)", "");
            ValueAmPmOffsetSec = Item("AM/PM Offset", "");
            ValueAmPmOffsetSymb = Item("AM/PM Offset (symb)", "");
            ValueSymLoc1 = new TextDisplay("", "") { FormatType = "F0" };
            ValueSymLoc2 = new TextDisplay("", "") { FormatType = "F0" };
            ValueSymLoc3 = new TextDisplay("", "") { FormatType = "F0" };
            ValueSymLoc4 = new TextDisplay("", "") { FormatType = "F0" };
            ValueSymLoc5 = new TextDisplay("", "") { FormatType = "F0" };
            ValueSymLoc6 = new TextDisplay("", "") { FormatType = "F0" };
            FailIndEvmRms = Fail();
            FailIndEvmPeak = Fail();
            FailIndEvm95Tile = Fail();
            FailIndFreqErr = Fail();
            FailIndIqOffset = Fail();
            FailIndPhaseErrRms = Fail();
            FailIndPhaseErrPeak = Fail();
            // Each bits line stands right of its first symbol's number.
            Padding = new Padding(48, 0, 0, 0);
            DemodBitsRichTextBox = new FlickerFreeRichTextBox[DemodBitsLines];
            for (int i = 0; i < DemodBitsLines; i++) {
                DemodBitsRichTextBox[i] = new FlickerFreeRichTextBox { ReadOnly = true, BorderStyle = BorderStyle.None, Multiline = false, Dock = DockStyle.Bottom, Height = 18 };
                Controls.Add(DemodBitsRichTextBox[i]);
            }
        }

        /// <summary>The metrics, then each shown bits line's first symbol number left of the line.</summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            TextDisplay[] first = { ValueSymLoc1, ValueSymLoc2, ValueSymLoc3, ValueSymLoc4, ValueSymLoc5, ValueSymLoc6 };
            using (System.Drawing.Brush b = new System.Drawing.SolidBrush(MetricsTextColor))
                for (int i = 0; i < DemodBitsLines; i++)
                    if (first[i].Visible && DemodBitsRichTextBox[i].Visible)
                        e.Graphics.DrawString(first[i].FormatValue(), Font, b, 4, DemodBitsRichTextBox[i].Top);
        }

        public TextDisplay ValueEvmRmsAvg { get; private set; }
        public TextDisplay ValueEvmRmsMax { get; private set; }
        public TextDisplay ValueEvmPeakAvg { get; private set; }
        public TextDisplay ValueEvmPeakMax { get; private set; }
        public TextDisplay ValuePeakEvmSymbolLocation { get; private set; }
        public TextDisplay Value95PercentEvm { get; private set; }
        public TextDisplay ValueMagErrorAvg { get; private set; }
        public TextDisplay ValueMagErrorMax { get; private set; }
        public TextDisplay ValuePhaseErrorAvg { get; private set; }
        public TextDisplay ValuePhaseErrorMax { get; private set; }
        public TextDisplay ValuePhaseErrorPeakAvg { get; private set; }
        public TextDisplay ValuePhaseErrorPeakMax { get; private set; }
        public TextDisplay ValuePeakPhaseErrorSymbolLocation { get; private set; }
        public TextDisplay ValueFreqErrorAvg { get; private set; }
        public TextDisplay ValueFreqErrorMax { get; private set; }
        public TextDisplay ValueIqOriginOffsetAvg { get; private set; }
        public TextDisplay ValueIqOriginOffsetMax { get; private set; }
        public TextDisplay ValueAmplitudeDroop { get; private set; }
        public TextDisplay ValueModScheme { get; private set; }
        public TextDisplay ValueTsc { get; private set; }
        public TextDisplay ValueT0OffsetSec { get; private set; }
        public TextDisplay ValueT0OffsetSymb { get; private set; }
        public TextDisplay ValueAmPmOffsetSec { get; private set; }
        public TextDisplay ValueAmPmOffsetSymb { get; private set; }
        public TextDisplay ValueSymLoc1 { get; private set; }
        public TextDisplay ValueSymLoc2 { get; private set; }
        public TextDisplay ValueSymLoc3 { get; private set; }
        public TextDisplay ValueSymLoc4 { get; private set; }
        public TextDisplay ValueSymLoc5 { get; private set; }
        public TextDisplay ValueSymLoc6 { get; private set; }
        public SimpleTextDisplay FailIndEvmRms { get; private set; }
        public SimpleTextDisplay FailIndEvmPeak { get; private set; }
        public SimpleTextDisplay FailIndEvm95Tile { get; private set; }
        public SimpleTextDisplay FailIndFreqErr { get; private set; }
        public SimpleTextDisplay FailIndIqOffset { get; private set; }
        public SimpleTextDisplay FailIndPhaseErrRms { get; private set; }
        public SimpleTextDisplay FailIndPhaseErrPeak { get; private set; }
        public const int DemodBitsLines = 6;

        /// <summary>The demodulated bits, one text box a line.</summary>
        public FlickerFreeRichTextBox[] DemodBitsRichTextBox { get; private set; }

        public FlickerFreeRichTextBox DemodBitsRichTextBox1 { get { return DemodBitsRichTextBox[0]; } }
        public FlickerFreeRichTextBox DemodBitsRichTextBox2 { get { return DemodBitsRichTextBox[1]; } }
        public FlickerFreeRichTextBox DemodBitsRichTextBox3 { get { return DemodBitsRichTextBox[2]; } }
        public FlickerFreeRichTextBox DemodBitsRichTextBox4 { get { return DemodBitsRichTextBox[3]; } }
        public FlickerFreeRichTextBox DemodBitsRichTextBox5 { get { return DemodBitsRichTextBox[4]; } }
        public FlickerFreeRichTextBox DemodBitsRichTextBox6 { get { return DemodBitsRichTextBox[5]; } }
    }
}
