// Stand-in for the engine's power reference choice of multi-carrier measurements (the PowerReferenceType parameter's values).
namespace Agilent.SA.Measurements.PowerRefTypeStateFactory {
    public enum PowerRefType {
        Lr,
        MaxPower,
        CarrierIndex,
        ManualPower,
        MaxPowerInSubBlock,
        AggregatedChannelBW,
        RFBandwidth
    }
}
