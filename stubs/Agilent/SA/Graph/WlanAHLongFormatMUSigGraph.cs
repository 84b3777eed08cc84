// Stand-in for the host's WLAN 802.11ah long format MU signal field display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAHLongFormatMUSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, BW_Display, CRC_Display, Coding1_Display, Coding2_Display, Doppler_Display, GID_Display, Length_Display, MCS_Display, MUSU_Display, Nsts_Display, Reserved2_Display, Reserved3_Display, Reserved_Display, STBC_Display, ShortGI_Display, SigBCRC_Display, SigBTail_Display, Tail_Display;

        public WlanAHLongFormatMUSigGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("MU/SU:", MUSU_Display, Name("STBC:"), STBC_Display);
            Row("Reserved:", Reserved_Display, Name("Nsts:"), Nsts_Display);
            Row("BW:", BW_Display, Name("Group ID:"), GID_Display);
            Row("Short GI:", ShortGI_Display, Name("Coding 1:"), Coding1_Display);
            Row("Coding 2:", Coding2_Display, Name("Reserved 2:"), Reserved2_Display);
            Row("Length:", Length_Display, Name("Response:"), ACK_Display);
            Row("Doppler:", Doppler_Display, Name("CRC:"), CRC_Display);
            Row("Tail:", Tail_Display);
            Row("SIG-B");
            Row("MCS:", MCS_Display, Name("Reserved:"), Reserved3_Display);
            Row("CRC:", SigBCRC_Display, Name("Tail:"), SigBTail_Display);
        }
    }
}
