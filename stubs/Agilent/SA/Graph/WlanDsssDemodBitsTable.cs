// Stand-in for the host's WLAN DSSS demodulated bits table: a title, the PLCP preamble, header and PSDU bits, as texts the presentation fills.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanDsssDemodBitsTable : FieldMetricsDisplay {
        public Label LabelTitle, DirtyMarkerLabel;
        public FlickerFreeRichTextBox PLCPPreambleBits, PLCPHeaderBits, PSDUDataBits;
    }
}
