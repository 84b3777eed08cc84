// Stand-in for the host's WLAN 802.11ax trigger based HE-SIG-A display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXTriggerBasedSigAGraph : FieldMetricsDisplay {
        public Label Bandwidth_Value, BssColor_Value, CRC_Value, Format_Value, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, PEDuration_Value, SpatialReuse1_Value, SpatialReuse2_Value, SpatialReuse3_Value, SpatialReuse4_Value, Tail_Value, TxopDuration_Value;
    }
}
