// Stand-in for the host's FM stereo RDS decoding display: its result fields, laid out by FieldMetricsDisplay in named lines
// (the message bits and block counts, then each group type's fields).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FMStereoRDSDecoding : FieldMetricsDisplay {
        public Label RDSBits, RDSTotalBlockCount, RDSBLER, RDSErrBlockCount,
            GroupType0_AF, GroupType0_AFS, GroupType0_Artificial, GroupType0_Compress, GroupType0_MS, GroupType0_PS,
            GroupType0_PTY, GroupType0_TA, GroupType0_Stereo, GroupType1_ECC, GroupType1_LA, GroupType1_Langurage,
            GroupType1_PINC, GroupType2_Text, GroupType4_MJD, GroupType4_LTO, GroupType4_UTCH, GroupType4_UTCM;

        public FMStereoRDSDecoding() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("RDS Bits:", RDSBits);
            RDSBits.Width = 600;
            Row("Total Blocks:", RDSTotalBlockCount, Name("BLER:"), RDSBLER, Name("Error Blocks:"), RDSErrBlockCount);
            Row("Group 0");
            Row("PS:", GroupType0_PS, Name("PTY:"), GroupType0_PTY, Name("TA:"), GroupType0_TA);
            Row("M/S:", GroupType0_MS, Name("Stereo:"), GroupType0_Stereo, Name("Artificial Head:"), GroupType0_Artificial);
            Row("Compressed:", GroupType0_Compress, Name("AF:"), GroupType0_AF, Name("AF Method:"), GroupType0_AFS);
            Row("Group 1");
            Row("ECC:", GroupType1_ECC, Name("Language:"), GroupType1_Langurage, Name("Linkage:"), GroupType1_LA);
            Row("PIN:", GroupType1_PINC);
            Row("Group 2");
            Row("Radio Text:", GroupType2_Text);
            GroupType2_Text.Width = 600;
            Row("Group 4");
            Row("MJD:", GroupType4_MJD, Name("UTC Hour:"), GroupType4_UTCH, Name("UTC Minute:"), GroupType4_UTCM);
            Row("Local Offset:", GroupType4_LTO);
        }
    }
}
