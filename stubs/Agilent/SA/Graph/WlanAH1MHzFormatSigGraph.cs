// Stand-in for the host's WLAN 802.11ah 1 MHz signal field display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAH1MHzFormatSigGraph : FieldMetricsDisplay {
        public Label ACK_Display, Aggregation_Display, CRC_Display, Coding_Display, Doppler_Display, Length_Display, MCS_Display, NDP_Display, Nsts_Display, Reserverd_Display, STBC_Display, ShortGI_Display, Smoothing_Display, Tail_Display;
    }
}
