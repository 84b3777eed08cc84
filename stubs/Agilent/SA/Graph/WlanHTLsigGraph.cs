// Stand-in for the host's WLAN HT signal field display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanHTLsigGraph : FieldMetricsDisplay {
        public Label Aggreg_Display, CBW_Display, CRC_Display, ExtStreams_Display, Feccode_Display, HTLen_Display, HTSigReserved_Display, HTSigTail_Display, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, MCS_Display, NotSnd_Display, STBC_Display, ShortGI_Display, Smooth_Display;

        public WlanHTLsigGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("HT-SIG");
            Row("MCS:", MCS_Display, Name("CBW:"), CBW_Display);
            Row("HT Length:", HTLen_Display, Name("Smoothing:"), Smooth_Display);
            Row("Not Sounding:", NotSnd_Display, Name("Reserved:"), HTSigReserved_Display);
            Row("Aggregation:", Aggreg_Display, Name("STBC:"), STBC_Display);
            Row("FEC Coding:", Feccode_Display, Name("Short GI:"), ShortGI_Display);
            Row("Ext Streams:", ExtStreams_Display, Name("CRC:"), CRC_Display);
            Row("Tail:", HTSigTail_Display);
            Row("L-SIG");
            Row("Rate:", LDataRate_Display, Name("Reserved:"), LSigReserved_Display);
            Row("Length:", LDataLen_Display, Name("Parity:"), LParity_Display);
            Row("Tail:", LSigTail_Display);
        }
    }
}
