// Stand-in for the host's WLAN VHT signal field display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanVHTLsigGraph : FieldMetricsDisplay {
        public Label BW_Display, Beamformed_Display, CRC_Display, Coding_Display, GroupID_Display, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, MCS_Display, Nsts_Display, OFDMVHTASigInfo_Label, OFDMVHTBSigInfo_Label, Reserved2_Display, Reserved_Display, Reserverd3_Display, STBC_Display, ShortGI_Display, SigBLen_Display, SigBMCS_Display, SigBReserved_Display, SigBTail_Display, TXOP_Display, Tail_Display;

        public WlanVHTLsigGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row(OFDMVHTBSigInfo_Label);
            OFDMVHTBSigInfo_Label.Width = 300;
            Row("Length:", SigBLen_Display, Name("MCS:"), SigBMCS_Display);
            Row("Reserved:", SigBReserved_Display, Name("Tail:"), SigBTail_Display);
            Row(OFDMVHTASigInfo_Label);
            OFDMVHTASigInfo_Label.Width = 300;
            Row("BW:", BW_Display, Name("STBC:"), STBC_Display);
            Row("Group ID:", GroupID_Display, Name("Nsts:"), Nsts_Display);
            Row("TXOP PS:", TXOP_Display, Name("Short GI:"), ShortGI_Display);
            Row("Coding:", Coding_Display, Name("MCS:"), MCS_Display);
            Row("Beamformed:", Beamformed_Display, Name("CRC:"), CRC_Display);
            Row("Reserved:", Reserved_Display, Name("Reserved 2:"), Reserved2_Display);
            Row("Reserved 3:", Reserverd3_Display, Name("Tail:"), Tail_Display);
            Row("L-SIG");
            Row("Rate:", LDataRate_Display, Name("Reserved:"), LSigReserved_Display);
            Row("Length:", LDataLen_Display, Name("Parity:"), LParity_Display);
            Row("Tail:", LSigTail_Display);
        }
    }
}
