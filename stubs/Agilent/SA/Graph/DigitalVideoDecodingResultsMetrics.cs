// Stand-in for the host's DVB-T TPS decoding results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoDecodingResultsMetrics : FieldMetricsDisplay {
        public Label B17to22Value, B23to24Value, B25to26Value, B27Value, B28to29Value, B30to32Value, B33to35Value, B36to37Value, B38to39Value, B40to47Value, B48Value, B49Value, CellIDDec, CellIDHex, CellIdentifier_label, Constellation_Preset, Constellation_label, DecodingResults_label, FrameNum_label, GI_Preset, GI_label, HPCodeRate_Preset, HPCodeRate_label, Hierarchy_label, Interleaver_Preset, Interleaver_label, LPCodeRate_Preset, LPCodeRate_label, MPE_label, Mode_Preset, TPSLength_label, TimeSlicing_label, TransmissionMode_label, Transmission_Preset;
        public Panel m_Border;
    }
}
