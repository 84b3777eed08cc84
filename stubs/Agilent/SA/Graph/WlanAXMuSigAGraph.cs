// Stand-in for the host's WLAN 802.11ax MU HE-SIG-A display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXMuSigAGraph : FieldMetricsDisplay {
        public Label Bandwidth_Value, BssColor_Value, CRC_Value, Doppler_Value, GILTFSize_Value, HELTFSymbols_Value, LDPCExtraSymbols_Value, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, NumOfSigBSymbols_Value, PEDisambiguity_Value, PEDuration_Value, PreFECPaddingFactor_Value, STBC_Value, SigBCompression_Value, SigBDCM_Value, SigBMCS_Value, SpatialReuse_Value, Tail_Value, TxopDuration_Value, UlDl_Value;

        public WlanAXMuSigAGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("HE-SIG-A");
            Row("UL/DL:", UlDl_Value, Name("SIG-B MCS:"), SigBMCS_Value);
            Row("SIG-B DCM:", SigBDCM_Value, Name("BSS Color:"), BssColor_Value);
            Row("Spatial Reuse:", SpatialReuse_Value, Name("Bandwidth:"), Bandwidth_Value);
            Row("SIG-B Symbols:", NumOfSigBSymbols_Value, Name("SIG-B Compr:"), SigBCompression_Value);
            Row("GI+LTF Size:", GILTFSize_Value, Name("Doppler:"), Doppler_Value);
            Row("TXOP:", TxopDuration_Value, Name("HE-LTF Symbols:"), HELTFSymbols_Value);
            Row("LDPC Extra Sym:", LDPCExtraSymbols_Value, Name("STBC:"), STBC_Value);
            Row("Pre-FEC Pad:", PreFECPaddingFactor_Value, Name("PE Disambig:"), PEDisambiguity_Value);
            Row("CRC:", CRC_Value, Name("Tail:"), Tail_Value);
            Row("PE Duration:", PEDuration_Value);
            Row("L-SIG");
            Row("Rate:", LDataRate_Display, Name("Reserved:"), LSigReserved_Display);
            Row("Length:", LDataLen_Display, Name("Parity:"), LParity_Display);
            Row("Tail:", LSigTail_Display);
        }
    }
}
