// Stand-in for the host's MarkerTrace: the traces a DVB-T2 EVM marker reads, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum MarkerTrace {
        PolarTrace,
        MERCar,
        AmpvsCarr,
        AmpvsCarrTx2,
        PhasevsCarr,
        PhasevsCarrTx2,
        GDvsCarr,
        GDvsCarrTx2,
        AmpvsTime,
        AmpvsTimeTx2,
        MERTime,
        ChannelImpulseResponse,
        IqMeasuredConstellation,
        QuadMERvsCarrier,
        ChannelFreqRspDifAmp,
        ChannelFreqRespAmp,
        ChannelFreqRspDifPhase,
        ChannelFreqRespPhase,
        ChannelFreqRspDifGD,
        ChannelFreqRespGD,
        ChannelImpulseRespDif,
        MERvsTime,
    }
}
