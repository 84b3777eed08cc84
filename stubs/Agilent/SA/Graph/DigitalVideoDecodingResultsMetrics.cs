// Stand-in for the host's DVB-T TPS decoding results: its result fields, laid out by FieldMetricsDisplay in lines named by
// the measurement's TPS labels (the decoded value, and the preset where there is one).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoDecodingResultsMetrics : FieldMetricsDisplay {
        public Label B17to22Value, B23to24Value, B25to26Value, B27Value, B28to29Value, B30to32Value, B33to35Value, B36to37Value, B38to39Value, B40to47Value, B48Value, B49Value, CellIDDec, CellIDHex, CellIdentifier_label, Constellation_Preset, Constellation_label, DecodingResults_label, FrameNum_label, GI_Preset, GI_label, HPCodeRate_Preset, HPCodeRate_label, Hierarchy_label, Interleaver_Preset, Interleaver_label, LPCodeRate_Preset, LPCodeRate_label, MPE_label, Mode_Preset, TPSLength_label, TimeSlicing_label, TransmissionMode_label, Transmission_Preset;
        public Panel m_Border;

        public DigitalVideoDecodingResultsMetrics() {
            DecodingResults_label.Text = "Decoded";
            Label head = new Label(), cellId = new Label { Text = "Cell ID (hex/dec):", ForeColor = MetricsTextColor };
            Row(head, DecodingResults_label, new Label { Text = "Preset", ForeColor = MetricsTextColor });
            Label[] names = { TPSLength_label, FrameNum_label, Constellation_label, Interleaver_label, Hierarchy_label, HPCodeRate_label, LPCodeRate_label, GI_label,
                TransmissionMode_label, CellIdentifier_label, TimeSlicing_label, MPE_label };
            Label[] values = { B17to22Value, B23to24Value, B25to26Value, B27Value, B28to29Value, B30to32Value, B33to35Value, B36to37Value, B38to39Value, B40to47Value, B48Value, B49Value };
            Label[] presets = { null, null, Constellation_Preset, Interleaver_Preset, Transmission_Preset, HPCodeRate_Preset, LPCodeRate_Preset, GI_Preset, Mode_Preset, null, null, null };
            for (int r = 0; r < names.Length; r++) {
                Row(names[r], presets[r] == null ? new Control[] { values[r] } : new Control[] { values[r], presets[r] });
                if (r == 9) Row(cellId, CellIDHex, CellIDDec);
            }
            foreach (Label name in names.Concat(new[] { head, cellId }))
                name.Width = 130;
        }
    }
}
