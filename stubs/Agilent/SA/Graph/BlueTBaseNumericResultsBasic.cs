// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the fields every view of them shows): text fields laid out by FieldMetricsDisplay,
// the packet's type, length and payload, then a named line a result: its maximum, minimum and average (the order the presentation fills them), the limits where the view has them, the fail marks.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTBaseNumericResultsBasic : FieldMetricsDisplay {
        public Label avg_CFTolerance, avg_DF1Avg, avg_DF1Max, avg_DF2Avg, avg_DF2DF1Ratio, avg_DF2Max, avg_DF2vsLimit, avg_DriftRate, avg_FreqDrift, avg_PwrAvg, avg_PwrPeak, fail_Max_CFTolerance, fail_Max_DF1Avg, fail_Max_DriftRate, fail_Max_FreqDrift, fail_Max_PwrAvg, fail_Max_PwrPeak, fail_Min_CFTolerance, fail_Min_DF1Avg, fail_Min_DF2DF1Ratio, fail_Min_DF2Max, fail_Min_DriftRate, fail_Min_FreqDrift, fail_Min_PwrAvg, label_CFTolerance, label_DF2vsLimit2, max_CFTolerance, max_DF1Avg, max_DF1Max, max_DF2Avg, max_DF2DF1Ratio, max_DF2Max, max_DF2vsLimit, max_DriftRate, max_FreqDrift, max_PwrAvg, max_PwrPeak, min_CFTolerance, min_DF1Avg, min_DF1Max, min_DF2Avg, min_DF2DF1Ratio, min_DF2Max, min_DF2vsLimit, min_DriftRate, min_FreqDrift, min_PwrAvg, min_PwrPeak, value_PacketLength, value_PacketType, value_Payload;

        public BlueTBaseNumericResultsBasic() {
            Row("Packet Type", value_PacketType);
            Row("Packet Length", value_PacketLength);
            Row("Payload", value_Payload);
            Line("", Texts(MetricsTextColor, "Maximum", "Minimum", "Average"));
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

        /// <summary>The width of a value's cell (narrower in the quad view).</summary>
        protected virtual int CellWidth {
            get { return 110; }
        }

        // A line: its name, its value cells, its limits (the limits' heading on the headings' line), then its fail marks.
        private void Line(object name, Control[] values, string result = null, params Label[] fails) {
            Row(name, values.Concat(LimitsOf(result)).Concat(fails).ToArray());
            foreach (Control value in values)
                value.Width = CellWidth;
        }

        /// <summary>The limit cells of a result (lower, then upper), or the limits' heading for none: none in the views without limits.</summary>
        protected virtual Control[] LimitsOf(string result) {
            return new Control[0];
        }

        // A result's line: its name, its values, its limits, then its fail marks, hidden until the presentation shows one.
        private void Result(object name, string result, Label max, Label min, Label avg, params Label[] fails) {
            Line(name, new Control[] { max, min, avg }, result, fails);
            Fails(fails);
        }

        /// <summary>Fail marks: a short red "Fail", hidden until the presentation shows it.</summary>
        internal static void Fails(params Label[] fails) {
            foreach (Label fail in fails) {
                fail.Text = "Fail";
                fail.ForeColor = Color.Red;
                fail.Width = 40;
                fail.Visible = false;
            }
        }

        /// <summary>Labels holding the given texts (column headings, blank cells).</summary>
        internal static Control[] Texts(Color color, params string[] texts) {
            return texts.Select(t => (Control)new Label { Text = t, ForeColor = color, Height = 18 }).ToArray();
        }
    }
}
