// Stand-in for the host's cdma2000 base station sync: the normal F-PICH or the transmit diversity F-PICH.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum DemodSyncTypeBs {
        NormalF_PICH,
        TxDiversityF_PICH,
        FPich = NormalF_PICH,
        TxDiv = TxDiversityF_PICH,
    }
}
