// Stand-in for the host's WLAN 802.11ax SU HE-SIG-A display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXSuSigAGraph : FieldMetricsDisplay {
        public Label Bandwidth_Value, BeamChange_Value, BssColor_Value, CRC_Value, Coding_Value, DCM_Value, Doppler_Value, Format_Value, GILTFSize_Value, LDPCExtralSymbol_Value, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, MCS_Value, Nsts_Value, PEDisambiguity_Value, PEDuration_Value, PreFECPaddingFactor_Value, STBC_Value, SpatialReuse_Value, TXBF_Value, Tail_Value, TxopDuration_Value, UlDl_Value;
    }
}
