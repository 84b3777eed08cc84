// Stand-in for the host's W-CDMA rho base station sync types: the channel the demodulator synchronizes to.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum DemodSyncTypeBs {
        DpchCpich,
        CommonPcpichSch,
        SymbolBased,
        DpchAntenna2Cpich,
        SttdDiff,
        Ant1TstSch,
        Ant2TstSch,
        BtsDiff,
        Psch,
        TstdCpichA1A2,
        TstdSchA1,
        TstdSchA2,
        DIVERSITY_SYNC,
        Cpich = DpchCpich,
    }
}
