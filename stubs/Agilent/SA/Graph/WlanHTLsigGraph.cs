// Stand-in for the host's WLAN HT signal field display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanHTLsigGraph : FieldMetricsDisplay {
        public Label Aggreg_Display, CBW_Display, CRC_Display, ExtStreams_Display, Feccode_Display, HTLen_Display, HTSigReserved_Display, HTSigTail_Display, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, MCS_Display, NotSnd_Display, STBC_Display, ShortGI_Display, Smooth_Display;
    }
}
