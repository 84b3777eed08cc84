// Stand-in for the host's WLAN 802.11ah 1 MHz signal field display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAH1MHzFormatSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, Aggregation_Display, CRC_Display, Coding_Display, Doppler_Display, Length_Display, MCS_Display, NDP_Display, Nsts_Display, Reserverd_Display, STBC_Display, ShortGI_Display, Smoothing_Display, Tail_Display;

        public WlanAH1MHzFormatSigGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("Nsts:", Nsts_Display, Name("Short GI:"), ShortGI_Display);
            Row("Coding:", Coding_Display, Name("STBC:"), STBC_Display);
            Row("Reserved:", Reserverd_Display, Name("MCS:"), MCS_Display);
            Row("Aggregation:", Aggregation_Display, Name("Length:"), Length_Display);
            Row("Response:", ACK_Display, Name("Smoothing:"), Smoothing_Display);
            Row("Doppler:", Doppler_Display, Name("NDP:"), NDP_Display);
            Row("CRC:", CRC_Display, Name("Tail:"), Tail_Display);
        }
    }
}
