// Stand-in for the host's digital cable BER metrics: its result fields, laid out by FieldMetricsDisplay in named lines (the
// error rate before and after RS and of the packets, each with its errors and total).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVBERViewResultMetrics : FieldMetricsDisplay {
        public Label BERAfterRS, BERBeforeRS, ErrCountAfterRS, ErrCountBeforeRS, IJValueLabel, IJValueText, LeftBracket_label2, PacketCount, PacketErrorCount, PacketErrorRatio, PacketErrorRatio_label, RightBracket_label2, Slash_label2, TotalNumAfterRS, TotalNumBeforeRS, label1, label32, label33;

        public DigitalCATVBERViewResultMetrics() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            PacketErrorRatio_label.Text = "Packet Error Ratio:";
            LeftBracket_label2.Text = "(";
            Slash_label2.Text = "/";
            RightBracket_label2.Text = ")";
            IJValueLabel.Text = "I/J:";
            Label[] names = { Name("BER before RS:"), Name("BER after RS:"), PacketErrorRatio_label }, rate = { BERBeforeRS, BERAfterRS, PacketErrorRatio },
                errors = { ErrCountBeforeRS, ErrCountAfterRS, PacketErrorCount }, total = { TotalNumBeforeRS, TotalNumAfterRS, PacketCount },
                open = { Name("("), Name("("), LeftBracket_label2 }, slash = { Name("/"), Name("/"), Slash_label2 }, close = { Name(")"), Name(")"), RightBracket_label2 };
            for (int r = 0; r < names.Length; r++) {
                Row(names[r], rate[r], open[r], errors[r], slash[r], total[r], close[r]);
                names[r].Width = 130;
                open[r].Width = slash[r].Width = close[r].Width = 12;
            }
            Row(IJValueLabel, IJValueText);
        }
    }
}
