// Stand-in for the host's digital cable BER metrics: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVBERViewResultMetrics : FieldMetricsDisplay {
        public Label BERAfterRS, BERBeforeRS, ErrCountAfterRS, ErrCountBeforeRS, IJValueLabel, IJValueText, LeftBracket_label2, PacketCount, PacketErrorCount, PacketErrorRatio, PacketErrorRatio_label, RightBracket_label2, Slash_label2, TotalNumAfterRS, TotalNumBeforeRS, label1, label32, label33;
    }
}
