// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the fields every view of them shows): text fields laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTBaseNumericResultsBasic : FieldMetricsDisplay {
        public Label avg_CFTolerance, avg_DF1Avg, avg_DF1Max, avg_DF2Avg, avg_DF2DF1Ratio, avg_DF2Max, avg_DF2vsLimit, avg_DriftRate, avg_FreqDrift, avg_PwrAvg, avg_PwrPeak, fail_Max_CFTolerance, fail_Max_DF1Avg, fail_Max_DriftRate, fail_Max_FreqDrift, fail_Max_PwrAvg, fail_Max_PwrPeak, fail_Min_CFTolerance, fail_Min_DF1Avg, fail_Min_DF2DF1Ratio, fail_Min_DF2Max, fail_Min_DriftRate, fail_Min_FreqDrift, fail_Min_PwrAvg, label_CFTolerance, label_DF2vsLimit2, max_CFTolerance, max_DF1Avg, max_DF1Max, max_DF2Avg, max_DF2DF1Ratio, max_DF2Max, max_DF2vsLimit, max_DriftRate, max_FreqDrift, max_PwrAvg, max_PwrPeak, min_CFTolerance, min_DF1Avg, min_DF1Max, min_DF2Avg, min_DF2DF1Ratio, min_DF2Max, min_DF2vsLimit, min_DriftRate, min_FreqDrift, min_PwrAvg, min_PwrPeak, value_PacketLength, value_PacketType, value_Payload;
    }
}
