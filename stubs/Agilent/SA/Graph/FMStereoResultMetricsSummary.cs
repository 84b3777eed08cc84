// Stand-in for the host's FM stereo result summary: its result fields, laid out by FieldMetricsDisplay.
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
    }
}
