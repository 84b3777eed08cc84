// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the fields every view of them shows): its results, each on a named line as BlueTNumericResultsDisplay lays them out.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTBaseNumericResultsBasic : BlueTNumericResultsDisplay {
        public Label avg_CFTolerance, avg_DF1Avg, avg_DF1Max, avg_DF2Avg, avg_DF2DF1Ratio, avg_DF2Max, avg_DF2vsLimit, avg_DriftRate, avg_FreqDrift, avg_PwrAvg, avg_PwrPeak, fail_Max_CFTolerance, fail_Max_DF1Avg, fail_Max_DriftRate, fail_Max_FreqDrift, fail_Max_PwrAvg, fail_Max_PwrPeak, fail_Min_CFTolerance, fail_Min_DF1Avg, fail_Min_DF2DF1Ratio, fail_Min_DF2Max, fail_Min_DriftRate, fail_Min_FreqDrift, fail_Min_PwrAvg, label_CFTolerance, label_DF2vsLimit2, max_CFTolerance, max_DF1Avg, max_DF1Max, max_DF2Avg, max_DF2DF1Ratio, max_DF2Max, max_DF2vsLimit, max_DriftRate, max_FreqDrift, max_PwrAvg, max_PwrPeak, min_CFTolerance, min_DF1Avg, min_DF1Max, min_DF2Avg, min_DF2DF1Ratio, min_DF2Max, min_DF2vsLimit, min_DriftRate, min_FreqDrift, min_PwrAvg, min_PwrPeak, value_PacketLength, value_PacketType, value_Payload;

        public BlueTBaseNumericResultsBasic() {
            PacketLines(value_PacketType, value_PacketLength, value_Payload);
            Result("Avg Power", "PwrAvg", max_PwrAvg, min_PwrAvg, avg_PwrAvg, fail_Max_PwrAvg, fail_Min_PwrAvg);
            Result("Peak Power", "PwrPeak", max_PwrPeak, min_PwrPeak, avg_PwrPeak, fail_Max_PwrPeak);
            Result("DF1avg", "DF1Avg", max_DF1Avg, min_DF1Avg, avg_DF1Avg, fail_Max_DF1Avg, fail_Min_DF1Avg);
            Result("DF2avg", "DF2Avg", max_DF2Avg, min_DF2Avg, avg_DF2Avg);
            Result("DF1max", "DF1Max", max_DF1Max, min_DF1Max, avg_DF1Max);
            Result("DF2max", "DF2Max", max_DF2Max, min_DF2Max, avg_DF2Max, fail_Min_DF2Max);
            // the share of DF2max above the limit the presentation writes beside the name (115KHz, 185KHz, 370KHz)
            label_DF2vsLimit2.AutoSize = true;
            label_DF2vsLimit2.Margin = Padding.Empty;
            FlowLayoutPanel df2vsLimit = new FlowLayoutPanel { Height = 18, WrapContents = false };
            df2vsLimit.Controls.AddRange(new Control[] { new Label { Text = "DF2 >", ForeColor = MetricsTextColor, AutoSize = true, Margin = Padding.Empty }, label_DF2vsLimit2 });
            Result(df2vsLimit, "DF2vsLimit", max_DF2vsLimit, min_DF2vsLimit, avg_DF2vsLimit);
            Result("DF2/DF1", "DF2DF1Ratio", max_DF2DF1Ratio, min_DF2DF1Ratio, avg_DF2DF1Ratio, fail_Min_DF2DF1Ratio);
            Result("Freq Drift", "FreqDrift", max_FreqDrift, min_FreqDrift, avg_FreqDrift, fail_Max_FreqDrift, fail_Min_FreqDrift);
            Result("Drift Rate", "DriftRate", max_DriftRate, min_DriftRate, avg_DriftRate, fail_Max_DriftRate, fail_Min_DriftRate);
            Result(label_CFTolerance, "CFTolerance", max_CFTolerance, min_CFTolerance, avg_CFTolerance, fail_Max_CFTolerance, fail_Min_CFTolerance);
        }
    }
}
