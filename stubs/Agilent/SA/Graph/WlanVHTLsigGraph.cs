// Stand-in for the host's WLAN VHT signal field display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanVHTLsigGraph : FieldMetricsDisplay {
        public Label BW_Display, Beamformed_Display, CRC_Display, Coding_Display, GroupID_Display, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, MCS_Display, Nsts_Display, OFDMVHTASigInfo_Label, OFDMVHTBSigInfo_Label, Reserved2_Display, Reserved_Display, Reserverd3_Display, STBC_Display, ShortGI_Display, SigBLen_Display, SigBMCS_Display, SigBReserved_Display, SigBTail_Display, TXOP_Display, Tail_Display;
    }
}
