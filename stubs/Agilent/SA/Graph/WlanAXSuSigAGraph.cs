// Stand-in for the host's WLAN 802.11ax SU HE-SIG-A display: its result fields, laid out by FieldMetricsDisplay in named lines,
// two fields a line.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXSuSigAGraph : FieldMetricsDisplay {
        public Label Bandwidth_Value, BeamChange_Value, BssColor_Value, CRC_Value, Coding_Value, DCM_Value, Doppler_Value, Format_Value, GILTFSize_Value, LDPCExtralSymbol_Value, LDataLen_Display, LDataRate_Display, LParity_Display, LSigReserved_Display, LSigTail_Display, MCS_Value, Nsts_Value, PEDisambiguity_Value, PEDuration_Value, PreFECPaddingFactor_Value, STBC_Value, SpatialReuse_Value, TXBF_Value, Tail_Value, TxopDuration_Value, UlDl_Value;

        public WlanAXSuSigAGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("HE-SIG-A");
            Row("Format:", Format_Value, Name("Beam Change:"), BeamChange_Value);
            Row("UL/DL:", UlDl_Value, Name("MCS:"), MCS_Value);
            Row("DCM:", DCM_Value, Name("BSS Color:"), BssColor_Value);
            Row("Spatial Reuse:", SpatialReuse_Value, Name("Bandwidth:"), Bandwidth_Value);
            Row("GI+LTF Size:", GILTFSize_Value, Name("Nsts:"), Nsts_Value);
            Row("TXOP:", TxopDuration_Value, Name("Coding:"), Coding_Value);
            Row("LDPC Extra Sym:", LDPCExtralSymbol_Value, Name("STBC:"), STBC_Value);
            Row("TxBF:", TXBF_Value, Name("Pre-FEC Pad:"), PreFECPaddingFactor_Value);
            Row("PE Disambig:", PEDisambiguity_Value, Name("Doppler:"), Doppler_Value);
            Row("CRC:", CRC_Value, Name("Tail:"), Tail_Value);
            Row("PE Duration:", PEDuration_Value);
            Row("L-SIG");
            Row("Rate:", LDataRate_Display, Name("Reserved:"), LSigReserved_Display);
            Row("Length:", LDataLen_Display, Name("Parity:"), LParity_Display);
            Row("Tail:", LSigTail_Display);
        }
    }
}
