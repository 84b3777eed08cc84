// Stand-in for the host's DVB-T bit error rate results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBBERResultMetricsSummary : FieldMetricsDisplay {
        public Label HPBERafterRS, HPBERbeforeRS, HPBERbeforeV, HPErrNumARS, HPErrNumBRS, HPErrNumBV, HPPacketErrNum, HPPacketErrRate, HPPacketTotalNum, HPTotalNumARS, HPTotalNumBRS, HPTotalNumBV, HP_label, LPBERafterRS, LPBERafterRS_label, LPBERbeforeRS, LPBERbeforeRS_label, LPBERbeforeV, LPBERbeforeV_label, LPErrNumARS, LPErrNumBRS, LPErrNumBV, LPPacketErrNum, LPPacketErrRate, LPPacketErrRate_Label, LPPacketTotalNum, LPTotalNumARS, LPTotalNumBRS, LPTotalNumBV, LP_label, label1, label2, label3, label8, label9, label11, label17, label18, label19, label22, label23, label24, label29, label30, label31, label34, label35, label36;
        public Panel LP_Border, m_Border;
        /// <summary>Whether the real-time receiver status is shown; the summary keeps it.</summary>
        public bool RealTimeReceiverStatus { get; set; }
    }
}
