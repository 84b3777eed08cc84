// Stand-in for the host's WLAN 802.11ax MU HE-SIG-A display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXMuSigAGraph : FieldMetricsDisplay {
        public Label Bandwidth_Value, BssColor_Value, CRC_Value, Doppler_Value, GILTFSize_Value, HELTFSymbols_Value, LDPCExtraSymbols_Value, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, NumOfSigBSymbols_Value, PEDisambiguity_Value, PEDuration_Value, PreFECPaddingFactor_Value, STBC_Value, SigBCompression_Value, SigBDCM_Value, SigBMCS_Value, SpatialReuse_Value, Tail_Value, TxopDuration_Value, UlDl_Value;
    }
}
