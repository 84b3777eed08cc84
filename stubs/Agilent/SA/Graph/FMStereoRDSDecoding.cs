// Stand-in for the host's FM stereo RDS decoding display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FMStereoRDSDecoding : FieldMetricsDisplay {
        public Label RDSBits, RDSTotalBlockCount, RDSBLER, RDSErrBlockCount,
            GroupType0_AF, GroupType0_AFS, GroupType0_Artificial, GroupType0_Compress, GroupType0_MS, GroupType0_PS,
            GroupType0_PTY, GroupType0_TA, GroupType0_Stereo, GroupType1_ECC, GroupType1_LA, GroupType1_Langurage,
            GroupType1_PINC, GroupType2_Text, GroupType4_MJD, GroupType4_LTO, GroupType4_UTCH, GroupType4_UTCM;
    }
}
