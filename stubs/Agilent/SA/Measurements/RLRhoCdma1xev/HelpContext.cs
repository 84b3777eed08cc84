// Stand-in for the host's help topic numbers of the 1xEV-DO reverse link rho keys: one a key the panels name, each its own number.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public static class HelpContext {
        public const int RLResults_RP_PilotRRI = 29001;
        public const int RLResults_RP_RRI = 29002;
        public const int RLResults_RP_DRC = 29003;
        public const int RLResults_RP_ACK_DSC = 29004;
        public const int RLResults_RP_AuxPilot = 29005;
        public const int RLResults_RP_DataChan_Select = 29006;
        public const int ViewDisplay_CodeOrder = 29007;
    }
}
