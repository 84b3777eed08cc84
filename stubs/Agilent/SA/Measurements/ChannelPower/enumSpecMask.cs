// Stand-in for the host's spectrum masks of the digital video channel power screens.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumSpecMask {
        ETSI_Basic,
        ETSI_Alt1,
        ETSI_Alt2,
        ETSI_Alt3,
        ETSI_Alt4,
        G_PAL_A2,
        G_PAL_NICAM,
        I_PAL_NICAM,
        K_SECAM_KPAL,
        L_SECAM_NICAM,
    }
}
