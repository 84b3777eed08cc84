// Stand-in for the host's digital video EVM quad view numeric display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTVEvmQuadNumeric : FieldMetricsDisplay {
        public Label AIrmsdB, EVM_label, EVMpeak, EVMrms, MERTest, MER_label, MERpeak, MERrms, ME_label, MEpk, MErms, PE_label, PEpk, PErms, QErms, SegLayerIndex, TimingSkew, TimingSkew_label;
        public Panel m_Border;
    }
}
