// Stand-in for the host's WLAN 802.11ah long format SU signal field display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAHLongFormatSUSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, Aggregation_Display, BW_Display, BeamChange_Dispaly, CRC_Display, Coding_Display, Doppler_Display, Length_Display, MCS_Display, MUSU_Display, Nsts_Display, PAID_Display, Reserved2_Display, Reserved_Display, STBC_Display, ShortGI_Display, Tail_Display;
    }
}
