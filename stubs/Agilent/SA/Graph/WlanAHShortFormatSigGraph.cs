// Stand-in for the host's WLAN 802.11ah short format signal field display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAHShortFormatSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, Aggregation_Display, BW_Display, CRC_Display, Coding_Display, Doppler_Display, Length_Display, MCS_Display, NDP_Display, Nsts_Display, PAID_Display, Reserved2_Display, Reserved_Display, STBC_Display, ShortGI_Display, Smoothing_Display, Tail_Display;

        public WlanAHShortFormatSigGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("Reserved:", Reserved_Display, Name("STBC:"), STBC_Display);
            Row("Reserved 2:", Reserved2_Display, Name("BW:"), BW_Display);
            Row("Nsts:", Nsts_Display, Name("PAID:"), PAID_Display);
            Row("Short GI:", ShortGI_Display, Name("Coding:"), Coding_Display);
            Row("MCS:", MCS_Display, Name("Smoothing:"), Smoothing_Display);
            Row("Aggregation:", Aggregation_Display, Name("Length:"), Length_Display);
            Row("Response:", ACK_Display, Name("Doppler:"), Doppler_Display);
            Row("NDP:", NDP_Display, Name("CRC:"), CRC_Display);
            Row("Tail:", Tail_Display);
        }
    }
}
