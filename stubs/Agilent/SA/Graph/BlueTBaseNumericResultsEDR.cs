// Stand-in for the host graph library's Bluetooth numeric results of an EDR (enhanced data rate) packet (the fields every view of them shows): text fields laid out by FieldMetricsDisplay,
// the packet's type, length and payload, then a named line a result: its maximum, minimum and average (the order the presentation fills them), the limits where the view has them, the fail marks.
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTBaseNumericResultsEDR : FieldMetricsDisplay {
        public Label avg_BER, avg_BitError, avg_DEVMpeak, avg_DEVMrms, avg_GaurdIntvl, avg_OffsetI, avg_OffsetIplusO, avg_OffsetO, avg_PwrDPSK, avg_PwrGFSK, avg_PwrRel, fail_DEVM99, fail_Max_DEVMpeak, fail_Max_DEVMrms, fail_Max_OffsetI, fail_Max_OffsetIplusO, fail_Max_OffsetO, fail_Max_PwrRel, fail_Min_OffsetI, fail_Min_OffsetIplusO, fail_Min_OffsetO, fail_Min_PwrRel, label_DEVM99Rate, max_BER, max_BitError, max_DEVMpeak, max_DEVMrms, max_GaurdIntvl, max_OffsetI, max_OffsetIplusO, max_OffsetO, max_PwrDPSK, max_PwrGFSK, max_PwrRel, min_BER, min_BitError, min_DEVMpeak, min_DEVMrms, min_GaurdIntvl, min_OffsetI, min_OffsetIplusO, min_OffsetO, min_PwrDPSK, min_PwrGFSK, min_PwrRel, value_DEVM99, value_DEVMRate, value_PacketLength, value_PacketType, value_Payload;

        public BlueTBaseNumericResultsEDR() {
            Row("Packet Type", value_PacketType);
            Row("Packet Length", value_PacketLength);
            Row("Payload", value_Payload);
            Line("", BlueTBaseNumericResultsBasic.Texts(MetricsTextColor, "Maximum", "Minimum", "Average"));
            Result("Offset ωi", "OffsetI", max_OffsetI, min_OffsetI, avg_OffsetI, fail_Max_OffsetI, fail_Min_OffsetI);
            Result("Offset ωo", "OffsetO", max_OffsetO, min_OffsetO, avg_OffsetO, fail_Max_OffsetO, fail_Min_OffsetO);
            Result("Offset ωi+ωo", "OffsetIplusO", max_OffsetIplusO, min_OffsetIplusO, avg_OffsetIplusO, fail_Max_OffsetIplusO, fail_Min_OffsetIplusO);
            Result("RMS DEVM", "DEVMrms", max_DEVMrms, min_DEVMrms, avg_DEVMrms, fail_Max_DEVMrms);
            Result("Peak DEVM", "DEVMpeak", max_DEVMpeak, min_DEVMpeak, avg_DEVMpeak, fail_Max_DEVMpeak);
            Result("GFSK Power", "PwrGFSK", max_PwrGFSK, min_PwrGFSK, avg_PwrGFSK);
            Result("DPSK Power", "PwrDPSK", max_PwrDPSK, min_PwrDPSK, avg_PwrDPSK);
            Result("Rel Power", "PwrRel", max_PwrRel, min_PwrRel, avg_PwrRel, fail_Max_PwrRel, fail_Min_PwrRel);
            Result("BER", "BER", max_BER, min_BER, avg_BER);
            Result("Bit Errors", "BitError", max_BitError, min_BitError, avg_BitError);
            Result("Guard Interval", "GaurdIntvl", max_GaurdIntvl, min_GaurdIntvl, avg_GaurdIntvl);
            Row("99% DEVM", value_DEVM99, fail_DEVM99);
            BlueTBaseNumericResultsBasic.Fails(fail_DEVM99);
            label_DEVM99Rate.Text = "DEVM 99% Rate";
            Row(label_DEVM99Rate, value_DEVMRate);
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
        private void Result(string name, string result, Label max, Label min, Label avg, params Label[] fails) {
            Line(name, new Control[] { max, min, avg }, result, fails);
            BlueTBaseNumericResultsBasic.Fails(fails);
        }
    }
}
