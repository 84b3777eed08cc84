// Stand-in for the host's WLAN 802.11ah long format MU signal field display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAHLongFormatMUSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, BW_Display, CRC_Display, Coding1_Display, Coding2_Display, Doppler_Display, GID_Display, Length_Display, MCS_Display, MUSU_Display, Nsts_Display, Reserved2_Display, Reserved3_Display, Reserved_Display, STBC_Display, ShortGI_Display, SigBCRC_Display, SigBTail_Display, Tail_Display;
    }
}
