// Stand-in for the host's FM stereo result summary: its result fields, laid out by FieldMetricsDisplay in named lines (a
// line a channel under the deviation's column heads, with its modulation frequency, SINAD and THD, and its deviation in
// dBFS on the line below; then the separations, the carrier's power and errors).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FMStereoResultMetricsSummary : FieldMetricsDisplay {
        public Label Dev_Label, PeakPlus_Label, Pk2Pk_Label, RMS_Label,
            MPXDev_PkPlus, MPXDev_Pk2Pk, MPXDev_RMS, MPXDev_PkPlus_dBFS, MPXDev_Pk2Pk_dBFS, MPXDev_RMS_dBFS,
            MonoDev_PkPlus, MonoDev_Pk2Pk, MonoDev_RMS, MonoDev_PkPlus_dBFS, MonoDev_Pk2Pk_dBFS, MonoDev_RMS_dBFS,
            StereoDev_PkPlus, StereoDev_Pk2Pk, StereoDev_RMS, StereoDev_PkPlus_dBFS, StereoDev_Pk2Pk_dBFS, StereoDev_RMS_dBFS,
            LeftDev_PkPlus, LeftDev_Pk2Pk, LeftDev_RMS, LeftDev_PkPlus_dBFS, LeftDev_Pk2Pk_dBFS, LeftDev_RMS_dBFS,
            RightDev_PkPlus, RightDev_Pk2Pk, RightDev_RMS, RightDev_PkPlus_dBFS, RightDev_Pk2Pk_dBFS, RightDev_RMS_dBFS,
            PilotDev_PkPlus, PilotDev_Pk2Pk, PilotDev_RMS, PilotDev_PkPlus_dBFS, PilotDev_Pk2Pk_dBFS, PilotDev_RMS_dBFS,
            RDSDev_PkPlus, RDSDev_Pk2Pk, RDSDev_RMS, RDSDev_PkPlus_dBFS, RDSDev_Pk2Pk_dBFS, RDSDev_RMS_dBFS,
            MPXSINAD, MonoSINAD, LSINAD, RSINAD, LTHD, RTHD, LeftToRight, MonoToStereo,
            MonoModFreq, StereoModFreq, LeftModFreq, RightModFreq, PilotModFreq,
            CarrierPower, RFCarrierFE, Carrier38kFE, Carrier38kPE;
        public Panel m_Border, m_Border1;

        public FMStereoResultMetricsSummary() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row(Dev_Label);
            Dev_Label.Width = 400;
            Row("", PeakPlus_Label, Pk2Pk_Label, RMS_Label, Name("Mod Freq"), Name("SINAD"), Name("THD"));
            Row("MPX:", MPXDev_PkPlus, MPXDev_Pk2Pk, MPXDev_RMS, Name(""), MPXSINAD);
            Row("  dBFS:", MPXDev_PkPlus_dBFS, MPXDev_Pk2Pk_dBFS, MPXDev_RMS_dBFS);
            Row("Mono (L+R):", MonoDev_PkPlus, MonoDev_Pk2Pk, MonoDev_RMS, MonoModFreq, MonoSINAD);
            Row("  dBFS:", MonoDev_PkPlus_dBFS, MonoDev_Pk2Pk_dBFS, MonoDev_RMS_dBFS);
            Row("Stereo (L-R):", StereoDev_PkPlus, StereoDev_Pk2Pk, StereoDev_RMS, StereoModFreq);
            Row("  dBFS:", StereoDev_PkPlus_dBFS, StereoDev_Pk2Pk_dBFS, StereoDev_RMS_dBFS);
            Row("Left:", LeftDev_PkPlus, LeftDev_Pk2Pk, LeftDev_RMS, LeftModFreq, LSINAD, LTHD);
            Row("  dBFS:", LeftDev_PkPlus_dBFS, LeftDev_Pk2Pk_dBFS, LeftDev_RMS_dBFS);
            Row("Right:", RightDev_PkPlus, RightDev_Pk2Pk, RightDev_RMS, RightModFreq, RSINAD, RTHD);
            Row("  dBFS:", RightDev_PkPlus_dBFS, RightDev_Pk2Pk_dBFS, RightDev_RMS_dBFS);
            Row("Pilot:", PilotDev_PkPlus, PilotDev_Pk2Pk, PilotDev_RMS, PilotModFreq);
            Row("  dBFS:", PilotDev_PkPlus_dBFS, PilotDev_Pk2Pk_dBFS, PilotDev_RMS_dBFS);
            Row("RDS:", RDSDev_PkPlus, RDSDev_Pk2Pk, RDSDev_RMS);
            Row("  dBFS:", RDSDev_PkPlus_dBFS, RDSDev_Pk2Pk_dBFS, RDSDev_RMS_dBFS);
            Row("Left to Right:", LeftToRight, Name("Mono to Stereo:"), MonoToStereo);
            Row("Carrier Power:", CarrierPower, Name("Carrier FE:"), RFCarrierFE);
            Row("38 kHz FE:", Carrier38kFE, Name("38 kHz PE:"), Carrier38kPE);
        }
    }
}
