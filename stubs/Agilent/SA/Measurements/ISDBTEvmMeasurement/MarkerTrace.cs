// Stand-in for the host's ISDB-T EVM marker traces (the polar points, the per-subcarrier traces, the impulse response) under each caller's name.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum MarkerTrace {
        Constellation, MERvsCarr, AmpvsFreq, PhasevsFreq, GroupDelayvsFreq, ChannelImpulseResp,
        Polar = Constellation, MERvsCarrier = MERvsCarr, AmptdvsCarrier = AmpvsFreq, PhasevsCarrier = PhasevsFreq, GDvsCarrier = GroupDelayvsFreq, AmptdvsTime = ChannelImpulseResp,
    }
}
