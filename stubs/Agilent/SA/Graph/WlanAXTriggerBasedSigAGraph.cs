// Stand-in for the host's WLAN 802.11ax trigger based HE-SIG-A display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXTriggerBasedSigAGraph : FieldMetricsDisplay {
        public Label Bandwidth_Value, BssColor_Value, CRC_Value, Format_Value, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, PEDuration_Value, SpatialReuse1_Value, SpatialReuse2_Value, SpatialReuse3_Value, SpatialReuse4_Value, Tail_Value, TxopDuration_Value;

        public WlanAXTriggerBasedSigAGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("HE-SIG-A");
            Row("Format:", Format_Value, Name("BSS Color:"), BssColor_Value);
            Row("Spatial Reuse 1:", SpatialReuse1_Value, Name("Spatial Reuse 2:"), SpatialReuse2_Value);
            Row("Spatial Reuse 3:", SpatialReuse3_Value, Name("Spatial Reuse 4:"), SpatialReuse4_Value);
            Row("Bandwidth:", Bandwidth_Value, Name("TXOP:"), TxopDuration_Value);
            Row("CRC:", CRC_Value, Name("Tail:"), Tail_Value);
            Row("PE Duration:", PEDuration_Value);
            Row("L-SIG");
            Row("Rate:", LDataRate_Display, Name("Reserved:"), LSigReserved_Display);
            Row("Length:", LDataLen_Display, Name("Parity:"), LParity_Display);
            Row("Tail:", LSigTail_Display);
        }
    }
}
