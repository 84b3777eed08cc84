// Stand-in for the engine's power reference choice of multi-carrier measurements (the PowerReferenceType parameter's values).
// The panels name the same choices in two spellings (Lr, CompositeSweptMax), which are one value each.
namespace Agilent.SA.Measurements.PowerRefTypeStateFactory {
    public enum PowerRefType {
        Lr,
        MaxPower,
        CarrierIndex,
        ManualPower,
        MaxPowerInSubBlock,
        AggregatedChannelBW,
        RFBandwidth,
        Carrier,
        Index,
        LeftAndRight,
        Manual,
        MaxCarrier,
        MaxCarrierInSB,
        Multicarriers,
        TotalMulticarriers,
        LeftAndRightCarriers,
        MaxPowerCarrier,
        MaxPowerCarrierSideBand,
        RFBW,
        RefCarrier,
        CompositeSweptMax = Lr,
        PeakCarrier = MaxPower,
        SelectedCarrier = CarrierIndex,
        ManualState = ManualPower,
        KeyedPeakCarrier = MaxPowerInSubBlock,
        AggregatedCarriers = AggregatedChannelBW,
    }
}
