// Stand-in for the host's DVB-T bit error rate results: its result fields, laid out by FieldMetricsDisplay in named lines
// (the HP and LP streams' error rate before Viterbi, before and after RS, and of the packets, each with its errors and total).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBBERResultMetricsSummary : FieldMetricsDisplay {
        public Label HPBERafterRS, HPBERbeforeRS, HPBERbeforeV, HPErrNumARS, HPErrNumBRS, HPErrNumBV, HPPacketErrNum, HPPacketErrRate, HPPacketTotalNum, HPTotalNumARS, HPTotalNumBRS, HPTotalNumBV, HP_label, LPBERafterRS, LPBERafterRS_label, LPBERbeforeRS, LPBERbeforeRS_label, LPBERbeforeV, LPBERbeforeV_label, LPErrNumARS, LPErrNumBRS, LPErrNumBV, LPPacketErrNum, LPPacketErrRate, LPPacketErrRate_Label, LPPacketTotalNum, LPTotalNumARS, LPTotalNumBRS, LPTotalNumBV, LP_label, label1, label2, label3, label8, label9, label11, label17, label18, label19, label22, label23, label24, label29, label30, label31, label34, label35, label36;
        public Panel LP_Border, m_Border;
        /// <summary>Whether the real-time receiver status is shown; the summary keeps it.</summary>
        public bool RealTimeReceiverStatus { get; set; }

        public DVBBERResultMetricsSummary() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            HP_label.Text = "HP";
            LP_label.Text = "LP";
            LPBERbeforeV_label.Text = "BER before Viterbi:";
            LPBERbeforeRS_label.Text = "BER before RS:";
            LPBERafterRS_label.Text = "BER after RS:";
            LPPacketErrRate_Label.Text = "Packet Error Rate:";
            label1.Text = label8.Text = label22.Text = label19.Text = "(";
            label3.Text = label9.Text = label23.Text = label18.Text = "/";
            label2.Text = label11.Text = label24.Text = label17.Text = ")";
            Label[] names = { Name("BER before Viterbi:"), Name("BER before RS:"), Name("BER after RS:"), Name("Packet Error Rate:"), LPBERbeforeV_label, LPBERbeforeRS_label, LPBERafterRS_label, LPPacketErrRate_Label };
            Label[] open = { Name("("), Name("("), Name("("), Name("("), label1, label8, label22, label19 }, slash = { Name("/"), Name("/"), Name("/"), Name("/"), label3, label9, label23, label18 },
                close = { Name(")"), Name(")"), Name(")"), Name(")"), label2, label11, label24, label17 };
            Label[] rate = { HPBERbeforeV, HPBERbeforeRS, HPBERafterRS, HPPacketErrRate, LPBERbeforeV, LPBERbeforeRS, LPBERafterRS, LPPacketErrRate },
                errors = { HPErrNumBV, HPErrNumBRS, HPErrNumARS, HPPacketErrNum, LPErrNumBV, LPErrNumBRS, LPErrNumARS, LPPacketErrNum },
                total = { HPTotalNumBV, HPTotalNumBRS, HPTotalNumARS, HPPacketTotalNum, LPTotalNumBV, LPTotalNumBRS, LPTotalNumARS, LPPacketTotalNum };
            for (int r = 0; r < names.Length; r++) {
                if (r % 4 == 0) Row(r == 0 ? HP_label : LP_label);
                Row(names[r], rate[r], open[r], errors[r], slash[r], total[r], close[r]);
                names[r].Width = 130;
                open[r].Width = slash[r].Width = close[r].Width = 12;
            }
        }
    }
}
