// Stand-in for the host's ViewSelect: the views of power vs time.
namespace Agilent.SA.Measurements.PvT {
    public enum ViewSelect {
        RF_ENVELOP_VIEW,
        RISE_FALL_VIEW,
        MULTI_SLOT_VIEW,
        RfEnvelope = RF_ENVELOP_VIEW,
        RfEnvWindow = RF_ENVELOP_VIEW,
        PowerVsTimeGSM = RF_ENVELOP_VIEW,
        RiseAndFallTime = RISE_FALL_VIEW,
        RfEnvRise = RISE_FALL_VIEW,
        RiseGraph = RISE_FALL_VIEW,
        MultiSlot = MULTI_SLOT_VIEW,
        RfEnvMultiSlot = MULTI_SLOT_VIEW,
        RfEnvelopeMultislot = MULTI_SLOT_VIEW,
    }
}
