// Stand-in for the host's WLAN 802.11ah long format SU signal field display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAHLongFormatSUSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, Aggregation_Display, BW_Display, BeamChange_Dispaly, CRC_Display, Coding_Display, Doppler_Display, Length_Display, MCS_Display, MUSU_Display, Nsts_Display, PAID_Display, Reserved2_Display, Reserved_Display, STBC_Display, ShortGI_Display, Tail_Display;

        public WlanAHLongFormatSUSigGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("MU/SU:", MUSU_Display, Name("Reserved:"), Reserved_Display);
            Row("STBC:", STBC_Display, Name("BW:"), BW_Display);
            Row("Nsts:", Nsts_Display, Name("PAID:"), PAID_Display);
            Row("Short GI:", ShortGI_Display, Name("Coding:"), Coding_Display);
            Row("Beam Change:", BeamChange_Dispaly, Name("MCS:"), MCS_Display);
            Row("Aggregation:", Aggregation_Display, Name("Length:"), Length_Display);
            Row("Response:", ACK_Display, Name("Reserved 2:"), Reserved2_Display);
            Row("Doppler:", Doppler_Display, Name("CRC:"), CRC_Display);
            Row("Tail:", Tail_Display);
        }
    }
}
